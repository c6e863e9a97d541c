/*
 * Serializes DeviceAddressType as an integer address under daddress and a device type string under
 * datype, format version 1.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class DeviceAddressTypeConverter : BaseJsonConverter<DeviceAddressType>
    {
        private const string Address = "daddress";
        private const string AddressType = "datype";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref DeviceAddressType value, JsonSerializer serializer)
        {
            o.Add(Address, value.Address);
            // The address key is the same daddress used by DeviceAddressConverter, so both types
            // store their address under one property name.
            o.Add(AddressType, value.DeviceType);
        }

        protected override DeviceAddressType ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // The address must be present and integral. A JSON null datype yields a null
            // DeviceType, but a missing key throws.
            return new DeviceAddressType
            {
                Address = data[Address].ToObject<int>(),
                DeviceType = data[AddressType].ToObject<string>()
            };
        }
    }
}
