/*
 * Stores a DeviceAddress as one integer under daddress, format version 1, and rebuilds it through
 * the DeviceAddress constructor.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class DeviceAddressConverter : BaseJsonConverter<DeviceAddress>
    {
        private const string Address = "daddress";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref DeviceAddress value, JsonSerializer serializer)
        {
            o.Add(Address, value.Address);
        }

        protected override DeviceAddress ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // For example, a daddress value of 12 gives new DeviceAddress(12). A missing or
            // non-integer value throws.
            return new DeviceAddress(data[Address].ToObject<int>());
        }
    }
}
