/*
 * Builds a firmware RPC request that appends a logical device address to the base arguments built
 * from the host name.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetLastFileVersionByLogicalAddress : BaseFirmwareRpcMethod
    {
        private readonly DeviceAddress _logicalAddress;

        public GetLastFileVersionByLogicalAddress(HostName hostName, DeviceAddress logicalAddress) : base(hostName)
        {
            _logicalAddress = logicalAddress;
        }

        protected override List<object> Arguments()
        {
            // The address goes after the base arguments and is serialized as a DeviceAddress
            // object, not as a bare number.
            var result = base.Arguments();
            result.Add(_logicalAddress);
            return result;
        }
    }
}
