/*
 * Puts every activity RPC method under the "activity" module by overriding ModuleName from
 * BaseRpcMethod.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Activity
{
    internal abstract class BaseActivityRpcMethod : BaseRpcMethod
    {
        #region Overrides of BaseRpcMethod

        protected override string ModuleName() => "activity";

        #endregion
    }
}
