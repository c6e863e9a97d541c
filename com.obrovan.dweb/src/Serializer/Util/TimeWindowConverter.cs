/*
 * Stores a TimeWindow's start and end as UTC timestamps and restores them as local times of the
 * reading machine, under format version 1.
 */
using System;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class TimeWindowConverter : BaseJsonConverter<TimeWindow>
    {
        private const string Start = "start";
        private const string End = "end";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref TimeWindow value, JsonSerializer serializer)
        {
            // ToUniversalTime treats an Unspecified-kind value as local. For example, 10:00 in a
            // UTC+2 zone is written as 08:00 UTC.
            o.Add(Start, value.StartTime.ToUniversalTime());
            o.Add(End, value.EndTime.ToUniversalTime());
        }

        protected override TimeWindow ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Each value goes through ToLocalTime, so one instant reads back in the reader's zone.
            // For example, 08:00 UTC appears as 10:00 at UTC+2, and a missing key throws.
            return new TimeWindow
            {
                StartTime = data[Start].ToObject<DateTime>().ToLocalTime(),
                EndTime = data[End].ToObject<DateTime>().ToLocalTime()
            };
        }
    }
}
