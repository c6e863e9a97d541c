/*
 * Writes LocalTime as a JSON object of four integers and reads it back through the LocalTime
 * constructor. It works directly on the reader and writer, with no version handling in this class.
 */
using System;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.JavaClasses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.JavaClasses
{
    internal class LocalTimeConverter : CustomJsonConverter<LocalTime> 
    {
        private const string JHourOfDay = "hour_of_day";
        private const string JMinuteOfHour = "minute_of_hour";
        private const string JSecondOfMinute = "second_of_minute";
        private const string JMillisOfSecond = "millis_of_second";
        
        protected override void WriteJson(JsonWriter writer, LocalTime value, JsonSerializer serializer)
        {
            var obj = new JObject();
            // For example, 13:05:09.250 becomes hour_of_day 13, minute_of_hour 5, second_of_minute
            // 9 and millis_of_second 250.
            obj.Add(JHourOfDay, value.HourOfDay);
            obj.Add(JMinuteOfHour, value.MinuteOfHour);
            obj.Add(JSecondOfMinute, value.SecondOfMinute);
            obj.Add(JMillisOfSecond, value.MillisOfSecond);
            obj.WriteTo(writer);
        }

        protected override LocalTime ReadJson(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            // Values go to the constructor in hour, minute, second, millis order. A missing key
            // throws on its null token.
            return new LocalTime(obj[JHourOfDay].ToObject<int>(), obj[JMinuteOfHour].ToObject<int>(),
                obj[JSecondOfMinute].ToObject<int>(), obj[JMillisOfSecond].ToObject<int>());
        }
    }
}
