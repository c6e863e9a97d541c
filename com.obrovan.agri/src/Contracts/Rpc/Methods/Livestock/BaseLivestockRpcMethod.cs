/*
 * Tags every livestock RPC method with the module name "livestock" by overriding ModuleName from
 * BaseRpcMethod.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;


namespace com.obrovan.agri.Contracts.Rpc.Methods.Livestock
{
    internal abstract class BaseLivestockRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "livestock";
        }
    }
}
