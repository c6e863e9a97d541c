/*
 * Sets the RPC module name "labeldata" for every label data method deriving from this class.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.LabelData
{
    internal abstract class BaseLabelDataRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "labeldata";
        }
    }
}
