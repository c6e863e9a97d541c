/*
 * Base for device read commands in the devices module. The constructor fixes five values, which
 * are sent as the call's arguments in this order: host name, device address, object id, instance
 * number and property number.
 */
using System.Collections.Generic;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Contracts.Rpc.Methods.Devices
{
    abstract class BaseDeviceGetMethod: BaseDevicesRpcMethod
    {
        protected readonly HostName HostName;
        protected readonly DeviceAddress DeviceAddress;
        protected readonly short ObjectId;
        protected readonly sbyte InstanceNr;
        protected readonly sbyte PropertyNumber;

        protected BaseDeviceGetMethod(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber)
        {
            HostName = hostName;
            DeviceAddress = deviceAddress;
            ObjectId = objectId;
            InstanceNr = instanceNr;
            PropertyNumber = propertyNumber;
        }

        protected override List<object> Arguments()
        {
            // The order of this list is the order of the call's positional arguments.
            return new List<object> {HostName, DeviceAddress, ObjectId, InstanceNr, PropertyNumber};
        }
    }
}
