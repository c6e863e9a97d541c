/*
 * Sets the RPC module name "labelstatistics" for the label statistics methods deriving from this
 * class.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.LabelStatistics
{
    internal abstract class BaseLabelStatisticsRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "labelstatistics";
        }
    }
}
