/*
 * Builds a firmware RPC request that appends a prefix string to the base arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetFileList : BaseFirmwareRpcMethod
    {
        private readonly string _prefix;

        public GetFileList(HostName hostName, string prefix) : base(hostName)
        {
            _prefix = prefix;
        }

        protected override List<object> Arguments()
        {
            // The prefix lands at the position after the base arguments, and it is passed as
            // given.
            var result = base.Arguments();
            result.Add(_prefix);
            return result;
        }
    }
}
