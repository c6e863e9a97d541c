/*
 * Builds a firmware RPC request whose arguments are the base ones, then a device address, then a
 * file string.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class QueueDownload : BaseFirmwareRpcMethod
    {
        private readonly DeviceAddress _address;
        private readonly string _file;
        public QueueDownload(HostName hostName, DeviceAddress address, string file) : base(hostName)
        {
            _address = address;
            _file = file;
        }

        protected override List<object> Arguments()
        {
            // Address before file: swapping these Add calls would swap the parameter positions.
            var result = base.Arguments();
            result.Add(_address);
            result.Add(_file);
            return result;
        }
    }
}
