/*
 * Converts EventTemplate to and from JSON as two properties, event and args, and reports format
 * version 1. On read, a fresh template is built from both keys.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.EventManagement
{
    internal class EventTemplateConverter : BaseJsonConverter<EventTemplate>
    {
        private const string Event = "event";
        private const string Args = "args";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref EventTemplate value, JsonSerializer serializer)
        {
            // A null event or null args is written as an explicit JSON null instead of being
            // omitted, so both keys always exist for ReadJson.
            o.Add(Event, value.Event == null ? null : JObject.FromObject(value.Event));
            o.Add(Args, value.Args == null ? null : JArray.FromObject(value.Args));
        }

        protected override EventTemplate ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // The event is requested as the abstract AbstractServerDataEvent, so its concrete
            // class must be recoverable from the JSON. A missing key yields a null token, and its
            // ToObject call throws.
            return new EventTemplate {Event = data[Event].ToObject<AbstractServerDataEvent>(), Args = data[Args].ToObject<List<object>>()};
        }
    }
}
