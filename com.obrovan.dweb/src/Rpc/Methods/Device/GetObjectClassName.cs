/*
 * Builds a device RPC request taking a host, a logical device address and an object id.
 */
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc.Methods.Devices;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Device
{
    internal class GetObjectClassName : BaseDevicesRpcMethod
    {
        private readonly HostName _hostName;
        private readonly DeviceAddress _logicalAddress;
        /// <summary>
        /// Stored locally because no values are passed to the BaseDevicesRpcMethod constructor.
        /// </summary>
        private readonly short _objectId;

        public GetObjectClassName(HostName hostName, DeviceAddress logicalAddress, short objectId)
        {
            _hostName = hostName;
            _logicalAddress = logicalAddress;
            _objectId = objectId;
        }

        /// <summary>
        /// The order host, address, object id fixes the parameter positions in the request.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object>
            {
                _hostName,
                _logicalAddress,
                _objectId
            };
        }
    }
}
