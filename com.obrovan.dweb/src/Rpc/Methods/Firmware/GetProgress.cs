/*
 * Builds a firmware RPC request that sends the base arguments plus one device address.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetProgress : BaseFirmwareRpcMethod
    {
        private readonly DeviceAddress _address;

        public GetProgress(HostName hostName, DeviceAddress address) : base(hostName)
        {
            _address = address;
        }

        protected override List<object> Arguments()
        {
            // The address is appended after the base arguments, so the base arguments keep their
            // positions.
            var result = base.Arguments();
            result.Add(_address);
            return result;
        }
    }
}
