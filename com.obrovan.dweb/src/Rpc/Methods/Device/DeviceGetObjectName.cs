/*
 * Sends host, device address, object id and instance number to request an object's name, leaving
 * out the property number.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class DeviceGetObjectName : BaseDeviceGetMethod
    {
        /// <summary>
        /// A placeholder 0 fills the base constructor's property number slot. Arguments never
        /// transmits it.
        /// </summary>
        public DeviceGetObjectName(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr) : base(hostName, deviceAddress, objectId, instanceNr, 0)
        {
        }

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                HostName,
                DeviceAddress,
                ObjectId,
                InstanceNr
            };
        }
    }
}
