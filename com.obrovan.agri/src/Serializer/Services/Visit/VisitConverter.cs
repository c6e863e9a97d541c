/*
 * Converts a Visit to and from a JSON object whose keys are the constants below, and is tied to
 * Visit through the JsonConverter attribute on that class. Times are written in UTC and read back
 * as local time.
 */
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Visit
{
    internal class VisitConverter : VisitConverter<agri.services.visit.Visit> {}

    internal class VisitConverter<T> : BaseJsonConverter<T> where T : agri.services.visit.Visit, new()
    {
        /// <summary>
        /// These key strings are the JSON field names. Changing any of them breaks reading JSON
        /// written under the old names.
        /// </summary>
        private const string Id = "id";
        private const string AnimalId = "animal_id";
        private const string BcId = "bc_id";
        private const string StartTime = "start_time";
        private const string EndTime = "end_time";

        protected override short Version()
        {
            return 1;
        }

        /// <summary>
        /// specific to this version
        /// </summary>
        /// <param name="o"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        protected override void WriteJson(ref JObject o, ref T value, JsonSerializer serializer)
        {
            o.Add(Id, value.ID);
            o.Add(AnimalId, value.AnimalID);
            o.Add(BcId, value.StationID);
            // Null times stay null. A local 10:00 at UTC+2 is written as 08:00 UTC.
            o.Add(StartTime, value.StartTime?.ToUniversalTime());
            o.Add(EndTime, value.EndTime?.ToUniversalTime());
        }

        /// <summary>
        /// specific to this version
        /// </summary>
        /// <param name="data"></param>
        /// <param name="version"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        protected override T ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // The values go through Visit's property setters, so the times are also cut to whole
            // seconds. If a key is missing, the indexer yields null and the ToObject call on it
            // fails.
            var result = new T
            {
                ID = data[Id].ToObject<int>(),
                AnimalID = data[AnimalId].ToObject<int>(),
                StationID = data[BcId].ToObject<int>(),
                StartTime = data[StartTime].ToObject<System.DateTime?>()?.ToLocalTime(),
                EndTime = data[EndTime].ToObject<System.DateTime?>()?.ToLocalTime()
            };
            return result;
        }
    }
}
