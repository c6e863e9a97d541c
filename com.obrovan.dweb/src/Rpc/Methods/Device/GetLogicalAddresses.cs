/*
 * Builds a device RPC request whose only positional argument is the host name.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class GetLogicalAddresses : BaseDevicesRpcMethod
    {
        /// <summary>
        /// Kept here because this class calls no base constructor with the host.
        /// </summary>
        private readonly HostName _hostName;

        public GetLogicalAddresses(HostName hostName)
        {
            _hostName = hostName;
        }

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                _hostName
            };
        }
    }
}
