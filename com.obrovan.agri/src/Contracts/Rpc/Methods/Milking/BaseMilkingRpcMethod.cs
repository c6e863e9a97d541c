/*
 * Supplies the module name "Mpc" to BaseRpcMethod for every milking call class that derives from
 * this one.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Milking
{
    internal abstract class BaseMilkingRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "Mpc";
        }
    }
}
