/*
 * Serializes ServiceDescription as a nested service key, a category, a type and an optional pair
 * of attribute strings whose presence is marked by a boolean flag, under format version 1.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class ServiceDescriptionConverter : BaseJsonConverter<ServiceDescription>
    {
        private const string ServiceKey = "servicekey";
        private const string Category = "category";
        private const string JType = "type";
        private const string Attributes = "attributes";
        private const string AttrHost = "attr_host";
        private const string AttrService = "attr_sevice";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref ServiceDescription value, JsonSerializer serializer)
        {
            // A null service key is written as JSON null, so the key is always present for
            // ReadJson.
            o.Add(ServiceKey, value.serviceKey == null ? null : JObject.FromObject(value.serviceKey));
            o.Add(Category, value.category);
            o.Add(JType, value.type);
            // The flag records whether the attributes existed at all, so null round-trips as null
            // rather than as an empty pair.
            if (value.attributes == null)
            {
                o.Add(Attributes, false);
            }
            else
            {
                o.Add(Attributes, true);
                // Only elements 0 and 1 are cast to string and stored. Fewer than two elements
                // throw on indexing, and any extra elements are dropped.
                o.Add(AttrHost, (string) value.attributes[0]);
                o.Add(AttrService, (string) value.attributes[1]);
            }
        }

        protected override ServiceDescription ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var result = new ServiceDescription {serviceKey = data[ServiceKey].ToObject<ServiceKey>()};
            result.category = data[Category].ToObject<string>();
            result.type = data[JType].ToObject<string>();
            // A true flag builds a new two-element string array, so three attributes written come
            // back as two. With false, attr_host and attr_sevice are never read.
            result.attributes = data[Attributes].ToObject<bool>()
                ? new[] {data[AttrHost].ToObject<string>(), data[AttrService].ToObject<string>()}
                : null;
            return result;
        }
    }
}
