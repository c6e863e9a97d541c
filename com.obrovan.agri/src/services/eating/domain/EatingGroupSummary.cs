/*
 * Holds one group's average for a summary date and pairs it with a JSON converter keyed group_id,
 * summary_date and average. The date setter trims values to whole seconds; the writer sends the
 * date in UTC and the reader turns it back to local time. Equality compares id, date and average,
 * with a null date matching DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.agri.services.eating.domain;
using com.obrovan.agri.Serializer.Services.Eating.Domain;

namespace com.obrovan.agri.services.eating.domain
{
	[JsonConverter (typeof (EatingGroupSummaryConverter))]
	public class EatingGroupSummary : AbstractServerDataObject {

		public int GroupId { get; set; }

		private DateTime? m_summaryDate = null;
		
		public DateTime? SummaryDate {
			get {
				return m_summaryDate;
			}
			// Building from year to second drops sub-second ticks and leaves Kind Unspecified, so
			// two values of the same moment differing only in milliseconds end up equal.
			set {
				if (value != null) {
					DateTime val = (DateTime)value;
					m_summaryDate = new DateTime (val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				} else {
					m_summaryDate = null;
				}
			}
		}

		public int Average { get; set; }

		public EatingGroupSummary ()
		{
		}

		public EatingGroupSummary (int groupId, DateTime? summaryDate, int average) : this()
		{
			GroupId = groupId;
			SummaryDate = summaryDate;
			Average = average;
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

			// Only an exact EatingGroupSummary can be equal; derived types fail this test.
			if (obj.GetType () != typeof(EatingGroupSummary)) {
				return false;
			}

			EatingGroupSummary item = (EatingGroupSummary)obj;

			if (GroupId.Equals(item.GroupId)) 
			{
				if (SummaryDate.GetValueOrDefault().Equals( item.SummaryDate.GetValueOrDefault())) 
				{
					return Average.Equals (item.Average);
				}
			}

			return false;
		}

		public override int GetHashCode ()
		{
			// The nullable date's own hash is used, which is 0 when the date is null.
			return GroupId.GetHashCode() ^ SummaryDate.GetHashCode() ^ Average.GetHashCode();
		}

		public override string ToString ()
		{
			return string.Format ("[EatingGroupSummary: GroupId={0}, SummaryDate={1}, Average={2}]", GroupId, SummaryDate, Average);
		}
	}
}

namespace com.obrovan.agri.Serializer.Services.Eating.Domain
{
	internal class EatingGroupSummaryConverter : BaseJsonConverter<EatingGroupSummary>
	{
		private const string GroupId = "group_id";
		private const string SummaryDate = "summary_date";
		private const string Average = "average";

		protected override short Version()
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref EatingGroupSummary value, Newtonsoft.Json.JsonSerializer serializer)
		{
			o.Add(GroupId, value.GroupId);
			// The setter's Unspecified Kind makes ToUniversalTime treat the stored date as local
			// time.
			o.Add(SummaryDate, (value.SummaryDate!=null)?new Nullable<DateTime>(
				((DateTime)value.SummaryDate).ToUniversalTime()):null);
			o.Add(Average, value.Average);
		}

		protected override EatingGroupSummary ReadJson(ref JObject data, short version, Newtonsoft.Json.JsonSerializer serializer)
		{
			// All three keys are read with no version check; Version() returns 1.
			return new EatingGroupSummary
			{
				GroupId = data[GroupId].ToObject<int>(),
				SummaryDate = (data[SummaryDate].ToObject<DateTime?>()!=null)?new Nullable<DateTime>(
					data[SummaryDate].ToObject<DateTime?>().GetValueOrDefault().ToLocalTime()):null,
				Average = data[Average].ToObject<int>()
			};
		}
	}
}
