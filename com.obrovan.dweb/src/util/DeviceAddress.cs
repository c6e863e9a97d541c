/*
 * Wraps one integer device address, fixed at construction; DeviceAddressConverter gives its JSON
 * form.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(DeviceAddressConverter))]
    public class DeviceAddress
    {
        public DeviceAddress(int address)
        {
            Address = address;
        }

        public int Address { get; }
    }
}
