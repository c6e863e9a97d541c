/*
 * Maps current-day feed data to and from a flat JSON object with snake_case keys, as version 1 of
 * its layout. WriteJson and ReadJson mirror each other: every key that is written is read back
 * into the same property. The location category travels as an integer, and the three timestamps
 * travel in UTC and are turned back into local time on read. Balances, speed, phase and the
 * unreported amount are plain ints.
 */
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.administration;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Feeding.Administration
{
    internal class FeedDataCurrentDayConverter : BaseJsonConverter<FeedDataCurrentDay>
    {
        /// <summary>
        /// These are the wire key names; renaming one stops ReadJson from finding values that were
        /// written under the old name.
        /// </summary>
        private const string AnimalId = "animal_id";
        private const string FeedTypeId = "feed_type_id";
        private const string FeedingLocationCategory = "feeding_location_category";
        private const string CycleBalance = "cycle_balance";
        private const string PeriodBalance = "period_balance";
        private const string FeedingSpeed = "feeding_speed";
        private const string Phase = "phase";
        private const string CurrentPeriodStartTime = "current_period_start_time";
        private const string LastCalculationTime = "last_calculation_time";
        private const string LastTransactionTime = "last_transaction_time";
        private const string UnreportedAmount = "unreported_amount";

        /// <summary>
        /// The layout version reported for this format; ReadJson does not consult the version it
        /// receives.
        /// </summary>
        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref FeedDataCurrentDay value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalId);
            o.Add(FeedTypeId, value.FeedTypeId);
            // Cast to int, so the category is written as its number; ReadJson turns that number
            // back into the enum.
            o.Add(FeedingLocationCategory, (int)value.FeedingLocationCategory);
            o.Add(CycleBalance, value.CycleBalance);
            o.Add(PeriodBalance, value.PeriodBalance);
            o.Add(FeedingSpeed, value.FeedingSpeed);
            o.Add(Phase, value.Phase);
            // Null times stay null, and a value already in UTC is left as is; for example, 10:00
            // local at UTC+2 is written as 08:00 UTC.
            o.Add(CurrentPeriodStartTime, value.CurrentPeriodStartTime?.ToUniversalTime());
            o.Add(LastCalculationTime, value.LastCalculationTime?.ToUniversalTime());
            o.Add(LastTransactionTime, value.LastTransactionTime?.ToUniversalTime());
            o.Add(UnreportedAmount, value.UnreportedAmount);
        }

        protected override FeedDataCurrentDay ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Every key must be present: for a missing key the indexer returns null, and the
            // ToObject call on it throws.
            var feedingData = new FeedDataCurrentDay
            {
                AnimalId = data[AnimalId].ToObject<int>(),
                FeedTypeId = data[FeedTypeId].ToObject<int>(),
                FeedingLocationCategory = data[FeedingLocationCategory].ToObject<FeedingLocationCategory>(),
                CycleBalance = data[CycleBalance].ToObject<int>(),
                PeriodBalance = data[PeriodBalance].ToObject<int>(),
                FeedingSpeed = data[FeedingSpeed].ToObject<int>(),
                Phase = data[Phase].ToObject<int>()
            };
            // This reverses the write, so 08:00 UTC comes back as 10:00 at UTC+2, and JSON null
            // stays null.
            feedingData.CurrentPeriodStartTime = data[CurrentPeriodStartTime].ToObject<System.DateTime?>()?.ToLocalTime();
            feedingData.LastCalculationTime = data[LastCalculationTime].ToObject<System.DateTime?>()?.ToLocalTime();
            feedingData.LastTransactionTime = data[LastTransactionTime].ToObject<System.DateTime?>()?.ToLocalTime();
            feedingData.UnreportedAmount = data[UnreportedAmount].ToObject<int>();
            return feedingData;
        }
    }
}
