/*
 * Maps an ActivityAnimalSummary to a flat JSON object (format version 2) and back. Several key
 * names differ from the property names: PhysicalGroupingId is written as "home_location_id" and
 * the physical grouping average as "location_average". The date is written in UTC and turned back
 * into local time on reading. The quarter-hour count is sent as seconds.
 */
using com.obrovan.agri.activity.domain;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity.Domain
{
    class ActivityAnimalSummaryConverter : BaseJsonConverter<ActivityAnimalSummary>
    {
        private const string AnimalId = "animal_id";
        private const string PhysicalGroupingId = "home_location_id";
        private const string SummaryDate = "summary_date";
        private const string AverageLegActivity = "average";
        private const string TotalLegActivity = "total";
        private const string HasDecreasedActivityAttention = "attention";
        private const string PhysicalGroupingAverage = "location_average";
        /// <summary>
        /// The key holds the NumberOfQuarters property converted to seconds, at 900 seconds per
        /// quarter hour.
        /// </summary>
        private const string Seconds = "seconds";

        protected override short Version()
        {
            return 2;
        }

        protected override void WriteJson(ref JObject o, ref ActivityAnimalSummary value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalId);
            o.Add(PhysicalGroupingId, value.PhysicalGroupingId);
            // A null date stays null because of the null-conditional operator, and it is written
            // as a JSON null.
            o.Add(SummaryDate, (value.SummaryDate)?.ToUniversalTime());
            o.Add(AverageLegActivity, value.AverageLegActivity);
            o.Add(TotalLegActivity, value.TotalLegActivity);
            o.Add(HasDecreasedActivityAttention, value.HasDecreasedActivityAttention);
            o.Add(PhysicalGroupingAverage, value.PhysicalGroupingAverage);
			// Quarters become seconds by multiplying by 60 and then by 15, so 4 quarters are
			// written as 3600.
			o.Add(Seconds, value.NumberOfQuarters * 60 * 15);
        }

	    /// <summary>
	    /// Every key is read with the indexer, which returns null when the key is missing, so
	    /// calling ToObject on a missing key throws NullReferenceException. The seconds value is
	    /// divided by 60 and then by 15 using integer division, so 1000 seconds become 16 and then
	    /// 1 quarter, and any part of a quarter is dropped.
	    /// </summary>
	    protected override ActivityAnimalSummary ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var result = new ActivityAnimalSummary
            {
                AnimalId = data[AnimalId].ToObject<int>(),
                PhysicalGroupingId = data[PhysicalGroupingId].ToObject<int>(),
                SummaryDate = data[SummaryDate].ToObject<System.DateTime?>()?.ToLocalTime(),
                AverageLegActivity = data[AverageLegActivity].ToObject<int>(),
                TotalLegActivity = data[TotalLegActivity].ToObject<int>(),
                HasDecreasedActivityAttention = data[HasDecreasedActivityAttention].ToObject<bool>(),
                PhysicalGroupingAverage = data[PhysicalGroupingAverage].ToObject<int>(),
                NumberOfQuarters = data[Seconds].ToObject<int>() / 60 / 15
            };
            return result;
        }
    }
}
