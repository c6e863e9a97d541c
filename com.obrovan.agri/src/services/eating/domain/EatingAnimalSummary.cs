/*
 * Holds one animal's eating summary for a date, with its rolling average and its physical group's
 * average, and pairs it with a JSON converter that maps the properties to snake_case keys. The
 * date setter trims values to whole seconds, the writer sends the date in UTC and the reader turns
 * it back to local time. Reading accepts two key layouts: version 5 uses different keys and gives
 * eating time in seconds, while any other version uses the keys the writer emits.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.agri.services.eating.domain;
using com.obrovan.agri.Serializer.Services.Eating.Domain;

namespace com.obrovan.agri.services.eating.domain
{
	[JsonConverter (typeof (EatingAnimalSummaryConverter))]
	public class EatingAnimalSummary : AbstractServerDataObject
	{
		public const short ATTENTION = 1;

		public int AnimalId { get; set; }

		private DateTime? m_summaryDate = null;
		
		public DateTime? SummaryDate {
			get {
				return m_summaryDate;
			}
			// Rebuilding from year to second drops fractions of a second, so 08:30:15.750 is
			// stored as 08:30:15; the new value's Kind is Unspecified whatever the input's Kind
			// was.
			set {
				if (value != null) {
					DateTime val = (DateTime)value;
					m_summaryDate = new DateTime (val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				} else {
					m_summaryDate = null;
				}
			}
		}

		public short NoOfQuarters { get; set; }

		public int Total { get; set; }

		public int RollingAverage { get; set; }

		public short Attention { get; set; }

		public bool SendToServer { get; set; }

		public int PhysicalGroupID { get; set; }

		public int GroupAverage { get; set; }

		public EatingAnimalSummary ()
		{
		}

		public EatingAnimalSummary (int animalID, DateTime? summaryDate, short noOfQuarters, int total, int rollavg, short attention,int groupid, int groupavg) : this()
		{
			AnimalId = animalID;
			SummaryDate = summaryDate;
			NoOfQuarters = noOfQuarters;
			Total = total;
			RollingAverage = rollavg;
			Attention = attention;
			PhysicalGroupID = groupid;
			GroupAverage = groupavg;
		}

		public override bool Equals (object obj)
		{
			if (obj == null) 
			{
				return false;
			}

			if (Object.ReferenceEquals (this, obj)) 
			{
				return true;
			}

			// The exact type test means an instance of a derived class never equals this one.
			if (obj.GetType () != typeof(EatingAnimalSummary)) {
				return false;
			}

			EatingAnimalSummary item = (EatingAnimalSummary)obj;

			// A null date compares as DateTime.MinValue, so null and a MinValue date count as
			// equal.
			return SummaryDate.GetValueOrDefault().Equals (item.SummaryDate.GetValueOrDefault())&&
				AnimalId.Equals (item.AnimalId) && NoOfQuarters.Equals (item.NoOfQuarters) && Total.Equals (item.Total) 
				&& RollingAverage.Equals(item.RollingAverage) 
				&& Attention.Equals(item.Attention) && SendToServer.Equals(item.SendToServer)
				&& PhysicalGroupID.Equals(item.PhysicalGroupID) && GroupAverage.Equals(item.GroupAverage);
		}

		public override int GetHashCode ()
		{
			// PhysicalGroupID and GroupAverage are left out of the hash; objects that Equals
			// treats as equal still hash alike.
			return AnimalId.GetHashCode() ^ SummaryDate.GetValueOrDefault().GetHashCode() ^ NoOfQuarters.GetHashCode() ^ Total.GetHashCode() ^ RollingAverage.GetHashCode() ^ Attention.GetHashCode() ^ SendToServer.GetHashCode();
		}

		public override string ToString ()
		{
			return string.Format ("[EatingAnimalSummary: AnimalId={0}, SummaryDate={1}, NoOfQuarters={2}, Total={3}, RollingAverage={4}, Attention={5}, SendToServer={6}, PhysicalGroupID={7}, GroupAverage={8}]", AnimalId, SummaryDate, NoOfQuarters, Total, RollingAverage, Attention, SendToServer, PhysicalGroupID, GroupAverage);
		}
	}
}

namespace com.obrovan.agri.Serializer.Services.Eating.Domain
{
	internal class EatingAnimalSummaryConverter : BaseJsonConverter<EatingAnimalSummary>
	{
		private const string AnimalId = "animal_id";
		private const string SummaryDate = "summary_date";
		private const string NoOfQuarters = "no_of_quarters";
		private const string Total = "total";
		private const string RollAvg = "rollavg";
		private const string Attention = "attention";
		private const string PhysicalGroupingId = "physical_grouping_id";
		private const string PhysicalGroupingAverage = "physical_grouping_average";

		protected override short Version()
		{
			return 3;
		}

		protected override string Type()
		{
			return "EatingSummary";
		}

		protected override void WriteJson(ref JObject o, ref EatingAnimalSummary value, Newtonsoft.Json.JsonSerializer serializer)
		{
			o.Add(AnimalId, value.AnimalId);
			// ToUniversalTime treats the Unspecified date left by the setter as local time.
			o.Add(SummaryDate, (value.SummaryDate!=null)?new Nullable<DateTime>(((DateTime)value.SummaryDate).ToUniversalTime()):null);
			o.Add(NoOfQuarters, value.NoOfQuarters);
			o.Add(Total, value.Total);
			o.Add(RollAvg, value.RollingAverage);
			o.Add(Attention, value.Attention);
			o.Add(PhysicalGroupingId,value.PhysicalGroupID);
			o.Add(PhysicalGroupingAverage, value.GroupAverage);
		}

		protected override EatingAnimalSummary ReadJson(ref JObject data, short version, Newtonsoft.Json.JsonSerializer serializer)
		{
			// Animal id, date, total and attention use the same keys in every version; the date is
			// converted to local time and then trimmed by the setter.
			EatingAnimalSummary eas = new EatingAnimalSummary
			{
				AnimalId = data[AnimalId].ToObject<int>(),
				SummaryDate = (data[SummaryDate].ToObject<DateTime?>()!=null)?new Nullable<DateTime>(
					data[SummaryDate].ToObject<DateTime?>().GetValueOrDefault().ToLocalTime()):null,
				Total = data[Total].ToObject<int>(),
				Attention = data[Attention].ToObject<short>()
			};

			// Version 5 gives eating time in seconds, turned into quarter hours by integer
			// division: 3600 seconds / 60 / 15 = 4, and 899 seconds gives 0.
			if (version == 5)
			{
				eas.NoOfQuarters = (short)(data["seconds"].ToObject<long>()/60/15);
				eas.RollingAverage = data["average"].ToObject<int>();
				eas.PhysicalGroupID = data["home_location_id"].ToObject<int>();
				eas.GroupAverage = data["location_average"].ToObject<int>();
			}
			else
			{
				// Any other version reads the keys WriteJson writes.
				eas.NoOfQuarters = data[NoOfQuarters].ToObject<short>();
				eas.RollingAverage = data[RollAvg].ToObject<int>();
				eas.PhysicalGroupID = data[PhysicalGroupingId].ToObject<int>();
				eas.GroupAverage = data[PhysicalGroupingAverage].ToObject<int>();
			}


			return eas;
		}
	}
}
