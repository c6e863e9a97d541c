/*
 * Builds an RPC that assigns a logical address to a device known by its bus address. The three
 * values are stored once and returned in a fixed positional order.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class SetLogicalAddress : BaseDevicesRpcMethod
    {
        private readonly HostName _hostName;
        private readonly DeviceAddress _busAddress;
        private readonly DeviceAddress _logicalAddress;

        public SetLogicalAddress(HostName hostName, DeviceAddress busAddress, DeviceAddress logicalAddress)
        {
            _hostName = hostName;
            _busAddress = busAddress;
            _logicalAddress = logicalAddress;
        }

        protected override List<object> Arguments()
        {
            // Order matters: host first, then the bus address that identifies the device, then the
            // logical address to assign, as a new list on each call.
            return new List<object> { _hostName, _busAddress, _logicalAddress };
        }
    }
}
