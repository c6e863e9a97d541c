/*
 * Writes a HostName as its Name string under the key name, format version 1, and rebuilds it with
 * the HostName constructor.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class HostNameConverter : BaseJsonConverter<HostName>
    {
        private const string Name = "name";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref HostName value, JsonSerializer serializer)
        {
            o.Add(Name, value.Name);
        }

        protected override HostName ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // A JSON null name passes null to the constructor. A missing key throws.
            return new HostName(data[Name].ToObject<string>());
        }
    }
}
