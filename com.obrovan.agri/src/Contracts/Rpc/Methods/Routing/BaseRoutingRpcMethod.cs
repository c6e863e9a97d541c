/*
 * Supplies the module name "location" to BaseRpcMethod for every routing call class that derives
 * from this one.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Routing
{
    internal abstract class BaseRoutingRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "location";
        }
    }
}
