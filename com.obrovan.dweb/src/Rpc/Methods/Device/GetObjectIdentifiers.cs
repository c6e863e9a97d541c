/*
 * Builds a device RPC request with host name and logical device address as its only two positional
 * arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class GetObjectIdentifiers : BaseDevicesRpcMethod
    {
        private readonly HostName _hostName;
        private readonly DeviceAddress _logicalAddress;

        public GetObjectIdentifiers(HostName hostName, DeviceAddress logicalAddress)
        {
            _hostName = hostName;
            _logicalAddress = logicalAddress;
        }

        /// <summary>
        /// Order matters: the host comes first and the logical address second.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object>
            {
                _hostName,
                _logicalAddress
            };
        }
    }
}
