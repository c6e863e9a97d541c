/*
 * Base for request classes whose calls all go to the feed module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Feed
{
	internal abstract class BaseFeedRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feed";
        }
	}
}
