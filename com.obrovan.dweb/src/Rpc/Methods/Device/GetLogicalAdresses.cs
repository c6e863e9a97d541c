/*
 * Supplies a devices RPC method whose only call argument is the host name given to its
 * constructor.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    class GetLogicalAdresses : BaseDevicesRpcMethod
    {
        private readonly HostName _hostName;

        public GetLogicalAdresses(HostName hostName) {
            _hostName = hostName;
        }

        protected override List<object> Arguments()
        {
            // Builds a new list on each call, holding the host name as its sole element.
            return new List<object>(){_hostName};
        }
    }
}
