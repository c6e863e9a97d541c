/*
 * Firmware RPC request that sends the base arguments followed by one file name.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetFullPathName : BaseFirmwareRpcMethod
    {
        private readonly string _fileName;
        public GetFullPathName(HostName hostName, string fileName) : base(hostName)
        {
            _fileName = fileName;
        }

        protected override List<object> Arguments()
        {
            // The base list is extended rather than replaced, so the file name's position depends
            // on how many base arguments precede it.
            var result = base.Arguments();
            result.Add(_fileName);
            return result;
        }
    }
}
