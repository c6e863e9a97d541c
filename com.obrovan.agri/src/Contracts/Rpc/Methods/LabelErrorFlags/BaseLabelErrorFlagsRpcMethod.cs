/*
 * Sets the RPC module name "labelerrorflags" for the leg and neck error flag methods deriving from
 * here.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.LabelErrorFlags
{
    internal abstract class BaseLabelErrorFlagsRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "labelerrorflags";
        }
    }
}
