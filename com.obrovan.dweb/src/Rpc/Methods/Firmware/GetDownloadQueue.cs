/*
 * Firmware RPC request with no arguments beyond those the base builds from the host.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class GetDownloadQueue : BaseFirmwareRpcMethod
    {
        public GetDownloadQueue(HostName hostName) : base(hostName)
        {
        }
    }
}
