/*
 * Supplies the module name "license" to BaseRpcMethod for every license call class that derives
 * from this one.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.License
{
    internal abstract class BaseLicenseRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "license";
        }
    }
}
