/*
 * Builds a process-unit RPC request whose single positional argument is the host name.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.ProcessUnit;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.ProcessUnit
{
    internal class GetVersion : BaseProcessUnitRpcMethod
    {
        /// <summary>
        /// Held here because the BaseProcessUnitRpcMethod constructor is called with no host.
        /// </summary>
        private readonly HostName _hostName;

        public GetVersion(HostName hostName)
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
