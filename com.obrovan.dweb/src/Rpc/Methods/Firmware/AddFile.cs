/*
 * Builds a firmware RPC request whose positional arguments are the base arguments followed by a
 * file name and the file's raw bytes.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class AddFile : BaseFirmwareRpcMethod
    {
        private readonly string _filename;
        private readonly byte[] _data;

        public AddFile(HostName hostName, string filename, byte[] data) : base(hostName)
        {
            _filename = filename;
            _data = data;
        }

        protected override List<object> Arguments()
        {
            // The base list is appended to in place, so the order of these Add calls fixes each
            // parameter's position.
            var result = base.Arguments();
            result.Add(_filename);
            result.Add(_data);
            return result;
        }
    }
}
