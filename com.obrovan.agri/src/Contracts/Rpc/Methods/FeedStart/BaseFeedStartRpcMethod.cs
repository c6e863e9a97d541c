/*
 * Base for request classes; ModuleName sends every derived call to the feedstart module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedStart
{
    internal abstract class BaseFeedStartRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feedstart";
        }
	}
}
