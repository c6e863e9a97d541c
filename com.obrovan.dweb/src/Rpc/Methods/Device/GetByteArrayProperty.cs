/*
 * Reads a device property through BaseDeviceGetMethod with no overrides, so its positional
 * arguments are whatever that base class builds.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class GetByteArrayProperty : BaseDeviceGetMethod
    {
        public GetByteArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber) : base(hostName, deviceAddress, objectId, instanceNr, propertyNumber)
        {
        }
    }
}
