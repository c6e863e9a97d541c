/*
 * Supplies the module name "rumination" for every RPC method class derived from here.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace rumination.Contracts.Rpc.Methods.Rumination
{
    internal abstract class BaseRuminationRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "rumination";
        }
    }
}
