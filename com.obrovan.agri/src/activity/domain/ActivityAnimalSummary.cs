/*
 * Carries one animal's leg activity summary for a date: average and total leg activity, a
 * decreased-activity attention flag, the number of quarters, and the average of its physical
 * grouping. Newtonsoft.Json goes through ActivityAnimalSummaryConverter. Equality compares each
 * value field by field and treats a null SummaryDate as DateTime's default. ToString lists every
 * property.
 */
namespace com.obrovan.agri.activity.domain
{
    using com.obrovan.agri.Serializer.Activity.Domain;
    using com.obrovan.dweb.io;
    using Newtonsoft.Json;
    using System;

    [JsonConverter(typeof(ActivityAnimalSummaryConverter))]
	public class ActivityAnimalSummary : AbstractServerDataObject
	{
		private DateTime? summaryDate;

        public int AnimalId { get; set; }

		public int PhysicalGroupingId  { get; set; }

		public DateTime? SummaryDate
		{
			get
			{
                return summaryDate;
			}
			set
			{
                if (value != null)
                {
                    DateTime dt = (DateTime)value;
                    // Rebuilding from parts drops sub-second ticks and sets Kind to Unspecified,
                    // so 10:15:30.750 is stored as 10:15:30 and values read milliseconds apart
                    // compare equal.
                    summaryDate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                }
                else
                {
                    summaryDate = null;
                }
			}
		}

		public int AverageLegActivity  { get; set; }

        public int TotalLegActivity { get; set; }

        public bool HasDecreasedActivityAttention { get; set; }

		public int PhysicalGroupingAverage { get; set; }

        public int NumberOfQuarters { get; set; }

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
            if (obj.GetType() != typeof(ActivityAnimalSummary))
			{
				return false;
			}

			ActivityAnimalSummary activity = (ActivityAnimalSummary)obj;
			if (this.AnimalId == activity.AnimalId && this.PhysicalGroupingId == activity.PhysicalGroupingId)
				if (this.SummaryDate.GetValueOrDefault() == activity.SummaryDate.GetValueOrDefault())
					if (this.AverageLegActivity == activity.AverageLegActivity)
                        if (this.TotalLegActivity == activity.TotalLegActivity)
                            if (this.HasDecreasedActivityAttention == activity.HasDecreasedActivityAttention)
                                if (this.PhysicalGroupingAverage == activity.PhysicalGroupingAverage)
                                    if (this.NumberOfQuarters == activity.NumberOfQuarters)
                                        return true;
                return false;

		}

		public override int GetHashCode()
		{
			// SummaryDate is left out of the hash, so summaries that differ only by date share a
			// hash code; Equals still tells them apart.
			return this.AnimalId.GetHashCode() ^ this.PhysicalGroupingId.GetHashCode() ^ this.AverageLegActivity.GetHashCode() ^ this.AverageLegActivity.GetHashCode() ^ this.TotalLegActivity.GetHashCode() ^ this.HasDecreasedActivityAttention.GetHashCode() ^ this.PhysicalGroupingAverage.GetHashCode() ^ this.NumberOfQuarters.GetHashCode();
		}

		public override string ToString()
		{
            return string.Format("[ActivityAnimalSummary: AnimalId={0}, PhysicalGroupingId={1}, SummaryDate={2}, AverageLegActivity={3}, TotalLegActivity={4}, HasDecreasedActivityAttention={5}, PhysicalGroupingAverage={6}, NumberOfQuarters={7}]", AnimalId, PhysicalGroupingId, this.SummaryDate, AverageLegActivity, TotalLegActivity, HasDecreasedActivityAttention, PhysicalGroupingAverage, NumberOfQuarters);
		}
	}
}
