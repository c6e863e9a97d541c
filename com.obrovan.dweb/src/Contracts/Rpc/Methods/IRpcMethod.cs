/*
 * Anything that can describe itself as a single RpcCall.
 */
using com.obrovan.dweb.Rpc;

namespace com.obrovan.dweb.Contracts.Rpc.Methods
{
    public interface IRpcMethod
    {
        RpcCall GetCall();
    }
}
