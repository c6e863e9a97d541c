/*
 * A license-module call with no fields and no Arguments override.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.License;

namespace com.obrovan.agri.Rpc.Methods.License
{
    internal class GetSerialNumber : BaseLicenseRpcMethod
    {
        public GetSerialNumber()
        {
        }
    }
}
