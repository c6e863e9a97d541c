/*
 * Adds no arguments of its own; its argument list comes from BaseRpcMethod.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetMaxResponders : BaseLivestockRpcMethod
    {
    }
}
