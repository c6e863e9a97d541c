/*
 * Writes a ServiceKey as host name and service name strings under hostname and servicename, format
 * version 1, and reads them back into a new ServiceKey.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class ServiceKeyConverter : BaseJsonConverter<ServiceKey>
    {
        /// <summary>
        /// Inside this class, HostName names this key constant and shadows the HostName type, so
        /// the type would need its namespace to be used here.
        /// </summary>
        private const string HostName = "hostname";
        private const string ServiceName = "servicename";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref ServiceKey value, JsonSerializer serializer)
        {
            o.Add(HostName, value.hostName);
            o.Add(ServiceName, value.serviceName);
        }

        protected override ServiceKey ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Either value may be JSON null and then becomes a null string. A missing key throws
            // on its null token.
            var result = new ServiceKey
            {
                hostName = data[HostName].ToObject<string>(),
                serviceName = data[ServiceName].ToObject<string>()
            };
            return result;
        }
    }
}
