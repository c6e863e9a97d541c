/*
 * Maps a Heatdetector's visit counters and heat readings to a flat JSON object (format version 1)
 * and back. The object stores pairs of previous and current values: the hrv reading, its rolling
 * average and the attention flag. Only the last-reset date is nullable. It is written in UTC and
 * read back as local time.
 */
using com.obrovan.agri.activity;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity
{
    class HeatdetectorConverter : BaseJsonConverter<Heatdetector>
    {
        /// <summary>
        /// Unlike the other converters here, this animal id key has no underscore, so data written
        /// with "animal_id" would not be read by this converter.
        /// </summary>
        private const string AnimalId = "animalid";
        private const string LastReset = "last_reset";
        private const string Visits = "visits";
        private const string VisitTime = "visittime";
        private const string PrevHrv = "phrv";
        private const string Hrv = "hrv";
        private const string PrevAvgHrv = "pavg_hrv";
        private const string AvgHrv = "avg_hrv";
        private const string PrevAttention = "pattention";
        private const string Attention = "attention";

        protected override short Version()
        {
            return 1;
        }

        /// <summary>
        /// Each of the ten properties gets its own key, and ReadJson reads exactly these same keys
        /// back.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref Heatdetector value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalID);
            o.Add(LastReset, (value.LastReset)?.ToUniversalTime());
            o.Add(Visits, value.NumberOfVisits);
            o.Add(VisitTime, value.TotalVisitingTime);
            o.Add(PrevHrv, value.PreviousHrv);
            o.Add(Hrv, value.CurrentHrv);
            o.Add(PrevAvgHrv, value.PreviousRollAvgHrv);
            o.Add(AvgHrv, value.CurrentRollAvgHrv);
            o.Add(PrevAttention, value.PreviousAttention);
            o.Add(Attention, value.Attention);
        }

        /// <summary>
        /// All keys except last_reset are converted to non-nullable int or bool. A JSON null or a
        /// missing key therefore fails during conversion instead of producing a default value.
        /// </summary>
        protected override Heatdetector ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var result = new Heatdetector
            {
                AnimalID = data[AnimalId].ToObject<int>(),
                LastReset = data[LastReset].ToObject<System.DateTime?>()?.ToLocalTime(),
                NumberOfVisits = data[Visits].ToObject<int>(),
                TotalVisitingTime = data[VisitTime].ToObject<int>(),
                PreviousHrv = data[PrevHrv].ToObject<int>(),
                CurrentHrv = data[Hrv].ToObject<int>(),
                PreviousRollAvgHrv = data[PrevAvgHrv].ToObject<int>(),
                CurrentRollAvgHrv = data[AvgHrv].ToObject<int>(),
                PreviousAttention = data[PrevAttention].ToObject<bool>(),
                Attention = data[Attention].ToObject<bool>()
            };
            return result;
        }
    }
}
