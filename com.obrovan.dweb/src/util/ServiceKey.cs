/*
 * Identifies a service by host name and service name, converted by ServiceKeyConverter.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(ServiceKeyConverter))]
    public class ServiceKey
    {
        public string hostName;
        public string serviceName;
    }
}
