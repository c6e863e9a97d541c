/*
 * Holds a settable start and end DateTime, converted by TimeWindowConverter.
 */
using System;
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(TimeWindowConverter))]
    public class TimeWindow
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
