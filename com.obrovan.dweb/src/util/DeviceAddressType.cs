/*
 * Pairs a settable integer address with a device type string, converted by
 * DeviceAddressTypeConverter.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(DeviceAddressTypeConverter))]
    public class DeviceAddressType
    {
        public int Address { get; set; }
        public string DeviceType { get; set; }
    }
}
