/*
 * Turns a JSON object back into one of three concrete Activity subclasses. It takes the type name
 * from GetJsonObType and hands the whole object to ToObject for the class whose name matches. This
 * converter only reads; writing through it always throws.
 */
using System;
using com.obrovan.agri.activity;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity
{
    class ActivityConverter : BaseJsonConverter<activity.Activity>
    {
        protected override short Version()
        {
            return 1;
        }

        protected override bool CheckObType()
        {
            return false;
        }

        /// <summary>
        /// This converter cannot write an Activity, so any value routed here throws.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref activity.Activity value, JsonSerializer serializer)
        {
            throw new Exception("This should not be possible.");
        }

        protected override activity.Activity ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Each name is compared with the bare class name from typeof(...).Name, for example
            // "Heatdetector", so a name that includes the namespace would match none of the
            // checks.
            var type = GetJsonObType(data);
            if (type == typeof (Heatdetector).Name)
            {
                return data.ToObject<Heatdetector>();
            }
            if (type == typeof (LactivatorActivity).Name)
            {
                return data.ToObject<LactivatorActivity>();
            }
            if (type == typeof (PeriodActivity).Name)
            {
                return data.ToObject<PeriodActivity>();
            }

            // Any name other than the three handled here ends deserialization with this exception,
            // and the message includes the name.
            throw new NotImplementedException($"Type {type} is not available for deserialization");
        }
    }
}
