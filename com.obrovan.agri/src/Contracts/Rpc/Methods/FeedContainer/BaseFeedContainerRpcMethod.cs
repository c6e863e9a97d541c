/*
 * Base for request classes; ModuleName sends every derived call to the feedcontainer module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedContainer
{
    internal abstract class BaseFeedContainerRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feedcontainer";
        }
	}
}
