/*
 * Converts rumination animal summaries to and from JSON, stamped as type RuminationAnimalSummary
 * at version 2. Writing sends the date in UTC and encodes the percentage as a total over a fixed
 * 100 seconds. Reading turns the date back to local time and rebuilds the percentage as total
 * divided by seconds times 100, so a written value reads back unchanged.
 */
using System;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.rumination.Serializer.Services.Rumination.Domain
{
    internal class RuminationAnimalSummaryConverter : BaseJsonConverter<services.rumination.domain.RuminationAnimalSummary>
    {
        private const string AnimalId = "animal_id";
        private const string SummaryDate = "summary_date";
        private const string Seconds = "seconds";
        private const string Percentage = "percentage";
        private const string Total = "total";
        private const string Average = "average";
        private const string Attention = "attention";
        private const string HomeLocationID = "home_location_id";
        private const string LocationAverage = "location_average";

        protected override short Version()
        {
            return 2;
        }

        protected override string Type()
        {
            return "RuminationAnimalSummary";
        }

        protected override void WriteJson(ref JObject o, ref services.rumination.domain.RuminationAnimalSummary value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalId);
            o.Add(SummaryDate, value.SummaryDate == null ? (DateTime?)null : value.SummaryDate.Value.ToUniversalTime()); // specifically need protocol to have UTC date
            o.Add(Total, value.Percentage);
            // With seconds fixed at 100, a percentage of 42 is written as total 42 and reads back
            // as 42 / 100 * 100 = 42.
            o.Add(Seconds, 100);
            o.Add(Attention, value.Attention);
        }

        protected override services.rumination.domain.RuminationAnimalSummary ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            services.rumination.domain.RuminationAnimalSummary summary = new services.rumination.domain.RuminationAnimalSummary
            {
                AnimalId = data[AnimalId].ToObject<Int32>()
            };
            DateTime? summaryDateUtc = data[SummaryDate].ToObject<DateTime?>(); // convert UTC to local computer time
            summary.SummaryDate = summaryDateUtc == null ? (DateTime?)null : summaryDateUtc.Value.ToLocalTime();
            summary.Attention = data[Attention].ToObject<short>();
            // A zero seconds value yields 0 instead of dividing by zero. Otherwise Convert.ToInt32
            // rounds to the nearest integer, so a total of 1234 over 3600 seconds gives 34.28 and
            // becomes 34.
            summary.Percentage = (data[Seconds].ToObject<Int32>() == 0) ? 0 : Convert.ToInt32(data[Total].ToObject<float>() / data[Seconds].ToObject<float>() * 100d); // Use total and seconds 
            return summary;
        }
    }
}
