/*
 * Sets the RPC module name "labelsmarttag" for the smart tag methods deriving from this class.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.LabelSmartTag
{
    internal abstract class BaseLabelSmartTagRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "labelsmarttag";
        }
    }
}
