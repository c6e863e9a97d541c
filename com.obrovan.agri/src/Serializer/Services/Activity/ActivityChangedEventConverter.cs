/*
 * Serializes an ActivityChangedEvent as its integer type plus nested JSON objects for the
 * responder and the activity. On writing, a null responder or activity is kept as a JSON null. On
 * reading, the activity is converted as the base Activity type, so the result depends on how that
 * type itself is deserialized.
 */
using System;
using com.obrovan.agri.activity;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.activity;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Activity
{
    class ActivityChangedEventConverter : BaseJsonConverter<ActivityChangedEvent>
    {
        private const string JType = "type";
        private const string Responder = "responder";
        private const string Activity = "activity";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref ActivityChangedEvent value, JsonSerializer serializer)
        {
            o.Add(JType, value.Type);
            // JObject.FromObject cannot take a null, so a null member is written as an explicit
            // JSON null instead.
            o.Add(Responder, value.Responder == null ? null : JObject.FromObject(value.Responder));
            o.Add(Activity, value.Activity == null ? null : JObject.FromObject(value.Activity));
        }

        protected override ActivityChangedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            return new ActivityChangedEvent
            {
                Type = data[JType].ToObject<int>(),
                Responder = data[Responder].ToObject<identifier.Responder>(),
                Activity = data[Activity].ToObject<activity.Activity>()
            };
        }
    }
}
