using System;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Labels.Domain;

namespace com.obrovan.agri.services.labels.domain
{
	/**
	 * A container class for {@link Responder}s which add support for date and hidden data. 
	 */
	[JsonConverter(typeof(ResponderItemConverter))]
	public class ResponderItem : AbstractServerDataObject, System.IComparable<ResponderItem>
	{

		public int Id
		{ get; set; }

		/** The {@link Responder} object */
		public Responder Responder
		{ get; set; }

		/** The date associated with this responder. */
		public DateTime? Date
		{
			get
			{
				return m_date;
			}
			set
			{
				if (value.HasValue)
				{
					DateTime d = (DateTime)value;
					m_date = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
				}
				else
				{
					m_date = null;
				}
			}
		}
		private DateTime? m_date;

		/** True if item is regarded as hidden. False otherwise. */
		public bool IsHidden
		{ get; set; }

		/** Empty constructor where all attribute are set to default values.	*/
		public ResponderItem() : this(-1, null, null, false) { }

		/**
		 * Constructor that sets the {@link Responder} attribute to the specified value and the 
		 * {@link DateTime} attribute to the current time. All other attribute are set to default values.
		 * 
		 * @param responder
		 *          the {@link Responder} value.
		 */
		public ResponderItem(Responder responder) : this(-1, responder, DateTime.Now, false) { }

		/**
		 * Constructor that sets the {@link Responder} and {@link DateTime} attributes to the specified values.
		 * 
		 * @param responder
		 *          the {@link Responder} value.
		 * @param date
		 *          the {@link DateTime} value.
		 */
		public ResponderItem(int id, Responder responder, DateTime? date) : this(id, responder, date, false) { }

		/**
		 * Constructor that sets the specified attributes of this object to the specified values.
		 * 
		 * @param responder
		 *          the {@link Responder} to use.
		 * @param date
		 *          the {@link DateTime} to use.
		 * @param isHidden
		 *          the hidden flag to use.
		 */
		public ResponderItem(int id, Responder responder, DateTime? date, bool isHidden)
		{
			Id = id;
			Responder = responder;
			Date = date;
			IsHidden = isHidden;
		}


		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (this == obj)
				return true;

			if (obj.GetType() != typeof(ResponderItem))
				return false;

			ResponderItem item = (ResponderItem)obj;
			bool equalsSoFar = Id == item.Id &&
										Date.GetValueOrDefault() == item.Date.GetValueOrDefault() &&
										IsHidden == item.IsHidden;
			if (equalsSoFar)
				if (Responder == null)
					equalsSoFar = item.Responder == null;
				else
					equalsSoFar = Responder.Equals(item.Responder);

			return equalsSoFar;
		}

		public override int GetHashCode()
		{
			return (Id.GetHashCode() ^ (Responder != null ? Responder.GetHashCode() : 0) ^ (Date.GetValueOrDefault().GetHashCode() ^ IsHidden.GetHashCode()));
		}

		public override string ToString()
		{
			return string.Format("[ResponderItem: Id={0}, Responder={1}, Date={2}, IsHidden={3}]", Id, Responder, Date, IsHidden);
		}

		#region IComparable implementation

		int IComparable<ResponderItem>.CompareTo(ResponderItem other)
		{
			if (other == null)
				return 1;

			if (Id != other.Id)
				return Id.CompareTo(other.Id);
			if(Date != other.Date)
				return Date.HasValue ? Date.Value.CompareTo(other.Date) : -1;
			if((Responder == null) != (other.Responder == null))
				return Responder == null ? 1 : -1;
			if (IsHidden != other.IsHidden)
				return IsHidden.CompareTo(other.IsHidden);
			if (Responder == null)
				return 0;

			long otherResponderNumber = long.Parse(other.Responder.ToString());
			long difference = long.Parse(Responder.ToString()) - otherResponderNumber;
			if (difference == 0)
				return 0;
			else if (difference <= 0)
				return -1;
			else
				return 1;
		}

		#endregion

    }
}
