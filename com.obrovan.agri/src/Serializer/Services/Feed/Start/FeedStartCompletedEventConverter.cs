/*
 * Serializes a FeedStartCompletedEvent as id, level and start_time, and reports converter version
 * 1. The start time is written in UTC and read back in local time. A JSON null start time falls
 * back to 1970-01-01, the same value the event's constructor uses.
 */
using Newtonsoft.Json.Linq;
using System;
using com.obrovan.agri.services.feed.start;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.agri.services.livestock;

namespace com.obrovan.agri.Serializer.Services.Feed.Start {
    class FeedStartCompletedEventConverter : BaseJsonConverter<FeedStartCompletedEvent> {

        const string Id = "id";
        const string Level = "level";
        const string StartTime = "start_time";

        protected override short Version() {
            return 1;
        }

        protected override void WriteJson (ref JObject o, ref FeedStartCompletedEvent value, 
                                                    Newtonsoft.Json.JsonSerializer serializer) {
            o.Add (Id, value.ID);
            // Level is cast to int so it is written as a number, and ReadJson converts that number
            // back to LivestockLevel.
            o.Add (Level, (int)value.Level);
            // ToUniversalTime treats a DateTime whose Kind is Unspecified as local time before it
            // shifts the value.
            o.Add (StartTime, value.dateLastResetDateTime.ToUniversalTime());
        }

        protected override FeedStartCompletedEvent ReadJson (ref JObject data, short version,
                                                    Newtonsoft.Json.JsonSerializer serializer) {
            FeedStartCompletedEvent evt = new FeedStartCompletedEvent () {
                ID = data[Id].ToObject<int>(),
                Level = data[Level].ToObject<LivestockLevel>()
            };

            // The time is read as nullable, so a JSON null yields no value instead of throwing,
            // and the next line then substitutes the 1970 default.
            var startTime = data[StartTime].ToObject<DateTime?>();
            evt.dateLastResetDateTime = startTime.HasValue ? startTime.Value.ToLocalTime() : new DateTime(1970, 1, 1);
            return evt;
        }
    }
}
