/*
 * Firmware RPC request with no arguments of its own beyond the base ones.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods.Firmware;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Rpc.Methods.Firmware
{
    internal class InitDownloader : BaseFirmwareRpcMethod
    {
        public InitDownloader(HostName hostName) : base(hostName)
        {
        }
    }
}
