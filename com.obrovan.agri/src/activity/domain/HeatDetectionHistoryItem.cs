/*
 * Represents one heat detection history entry for an animal: an id, start and end times, and the
 * user's interpretation of the entry. Both date setters truncate to whole seconds, and the
 * constructor routes through them, so values set either way are normalized alike. Newtonsoft.Json
 * goes through HeatDetectionHistoryItemConverter. Equals and GetHashCode cover every field, and a
 * null date counts as DateTime's default.
 */
namespace com.obrovan.agri.activity.domain
{
    using com.obrovan.agri.Serializer.Activity.Domain;
    using com.obrovan.dweb.io;
    using Newtonsoft.Json;
    using System;

    [JsonConverter(typeof(HeatDetectionHistoryItemConverter))]
	public class HeatDetectionHistoryItem : AbstractServerDataObject
	{
		private DateTime? startDate;

		private DateTime? endDate;

		public int Id  { get; set; }

		public int AnimalId { get; set; }

		public DateTime? StartDate
		{
			get
			{
				return this.startDate;
			}
			set
			{
				if (value != null)
				{
                    DateTime dt = (DateTime)value;
                    // Rebuilding from parts drops milliseconds and sets Kind to Unspecified, so
                    // 08:00:05.999 becomes 08:00:05.
                    this.startDate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
				}
				else
				{
					this.startDate = null;
				}
			}
		}

		public DateTime? EndDate
		{
			get
			{
				return this.endDate;
			}
			set
			{
				if (value != null)
				{
					DateTime dt = (DateTime)value;
                    // Same truncation as StartDate, so the two dates always share the same
                    // precision.
                    this.endDate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);

                }
				else
				{
					this.endDate = null;
				}
			}
		}

		/// <summary>
		/// Despite the lower-case name, this is a public auto-property; it starts at DEFAULT, the
		/// enum's first member.
		/// </summary>
		public UserInterpretation userInterpretation  { get; set; }

		#region Default CTor

		/// <summary>
		/// Initializes a new instance of the HeatDetectionHistoryItem class.
		/// </summary>
		public HeatDetectionHistoryItem()
		{
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the HeatDetectionHistoryItem class.
		/// </summary>
		/// <param name="animalID">Animal id.</param>
		/// <param name="startDate">Start date of the history item</param>
		/// <param name="endDate">End date of the history item</param>
		/// <param name="userInterpretation">User interpretation</param>
        public HeatDetectionHistoryItem(int animalID, DateTime? startDate, DateTime? endDate, UserInterpretation userInterpretation) : this()
		{
		    // Assigns through the properties so both dates are truncated; Id is not set here and
		    // stays 0.
		    this.AnimalId = animalID;
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.userInterpretation = userInterpretation;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (this == obj)
			{
				return true;
			}

			// An exact type check, so an instance of a derived type never equals this one.
			if (obj.GetType() != typeof(HeatDetectionHistoryItem))
			{
				return false;
			}

			HeatDetectionHistoryItem that = (HeatDetectionHistoryItem)obj;

			// A null date compares as DateTime.MinValue, so a null EndDate equals an explicit
			// minimum; the interpretation is compared by its enum value.
			return this.Id == that.Id && this.AnimalId == that.AnimalId && this.StartDate.GetValueOrDefault().Equals(that.StartDate.GetValueOrDefault()) && this.EndDate.GetValueOrDefault().Equals(that.EndDate.GetValueOrDefault()) && this.userInterpretation.Equals(that.userInterpretation);
		}

		public override int GetHashCode()
		{
			// Combines the same five fields Equals uses, with the same null-to-default mapping, so
			// equal items produce equal hashes.
			return this.Id.GetHashCode() ^ this.AnimalId.GetHashCode() ^ this.StartDate.GetValueOrDefault().GetHashCode() ^ this.EndDate.GetValueOrDefault().GetHashCode() ^ this.userInterpretation.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("[HeatDetectionHistoryItem: Id={0}, AnimalId={1}, StartDate={2}, EndDAte={3}, UserInterpretation={4}]", Id, AnimalId, this.StartDate, this.EndDate, userInterpretation);
		}
	}
}
