/*
 * Describes a service by its key, category, type and attribute strings;
 * ServiceDescriptionConverter converts it.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(ServiceDescriptionConverter))]
    public class ServiceDescription
    {
        public ServiceKey serviceKey;
        public string category;
        public string type;
        public string[] attributes;
    }
}
