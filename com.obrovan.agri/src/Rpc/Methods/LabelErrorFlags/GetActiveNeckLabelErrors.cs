/*
 * Adds no members, so the module name and arguments come from the inherited base.
 */
namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    using Contracts.Rpc.Methods.LabelErrorFlags;

    internal class GetActiveNeckLabelErrors : BaseLabelErrorFlagsRpcMethod
    {
    }
}
