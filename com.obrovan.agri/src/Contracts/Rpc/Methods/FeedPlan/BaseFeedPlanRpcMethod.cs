/*
 * Base for feed plan request classes, whose calls are all routed to the feedplan module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedPlan
{
	internal abstract class BaseFeedPlanRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feedplan";
        }
	}
}
