/*
 * Firmware RPC request that appends a single file name to the base arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class RemoveFile : BaseFirmwareRpcMethod
    {
        private readonly string _filename;

        public RemoveFile(HostName hostName, string filename) : base(hostName)
        {
            _filename = filename;
        }

        protected override List<object> Arguments()
        {
            // The file name goes at the end of the base list, in the only extra position.
            var result = base.Arguments();
            result.Add(_filename);
            return result;
        }
    }
}
