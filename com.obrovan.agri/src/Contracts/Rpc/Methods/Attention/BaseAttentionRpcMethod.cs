/*
 * Base for the attention RPC methods that supplies the shared module name "attention".
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Attention
{
    internal abstract class BaseAttentionRpcMethod: BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "attention";
        }
    }
}
