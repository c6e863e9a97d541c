/*
 * Firmware RPC request that adds a type string after the base arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetLastFileVersionByType : BaseFirmwareRpcMethod
    {
        private readonly string _type;

        public GetLastFileVersionByType(HostName hostName, string type) : base(hostName)
        {
            _type = type;
        }

        protected override List<object> Arguments()
        {
            // The type string sits after the host-derived base arguments and is passed exactly as
            // given.
            var result = base.Arguments();
            result.Add(_type);
            return result;
        }
    }
}
