/*
 * Writes a single signed byte to a device property. The value is stored at construction, and
 * Arguments appends it as the last element after whatever the base class lists.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.services.devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class SetByteProperty : BaseDeviceGetMethod
    {
        private readonly sbyte _propertyValue;

        public SetByteProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr,
            sbyte propertyNumber, sbyte propertyValue)
            : base(hostName, deviceAddress, objectId, instanceNr, propertyNumber)
        {
            _propertyValue = propertyValue;
        }

        protected override List<object> Arguments()
        {
            var list = base.Arguments();
            // Being last keeps the value's position fixed regardless of how many arguments the
            // base provides.
            list.Add(_propertyValue);
            return list;
        }
    }
}
