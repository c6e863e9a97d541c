/*
 * Describes a device property read whose RPC arguments extend the base argument list with a
 * property type, a free-form parameter and a flag that selects the set message. The constructor
 * only stores these values, and Arguments assembles them on each call.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.services.devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class DeviceGetProperty : BaseDeviceGetMethod
    {
        private readonly DeviceService.PropertyType _propertyType;
        private readonly object _parameter;
        private readonly bool _useSetMessage;

        public DeviceGetProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr,
            sbyte propertyNumber, DeviceService.PropertyType propertyType, object parameter, bool useSetMessage)
            : base(hostName, deviceAddress, objectId, instanceNr, propertyNumber)
        {
            _propertyType = propertyType;
            _parameter = parameter;
            _useSetMessage = useSetMessage;
        }

        protected override List<object> Arguments()
        {
            var list = base.Arguments();
            // The enum is sent as its integer value. The three appends follow the base arguments
            // in a fixed order: type, then parameter, then flag.
            list.Add((int) _propertyType);
            list.Add(_parameter);
            list.Add(_useSetMessage);
            return list;
        }
    }
}
