/*
 * Describes a request that waits on a device property. Besides the base arguments it sends the
 * expected property type and a maximum wait time; both are stored at construction and appended in
 * that order by Arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.services.devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class WaitProperty : BaseDeviceGetMethod
    {
        private readonly DeviceService.PropertyType _propertyType;
        private readonly int _maxTimeToWait;

        public WaitProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr,
            sbyte propertyNumber, DeviceService.PropertyType propertyType, int maxTimeToWait)
            : base(hostName, deviceAddress, objectId, instanceNr, propertyNumber)
        {
            _propertyType = propertyType;
            _maxTimeToWait = maxTimeToWait;
        }

        protected override List<object> Arguments()
        {
            var list = base.Arguments();
            // The enum goes out as its integer value, and the wait limit follows it, so the order
            // is type, then time.
            list.Add((int) _propertyType);
            list.Add(_maxTimeToWait);
            return list;
        }
    }
}
