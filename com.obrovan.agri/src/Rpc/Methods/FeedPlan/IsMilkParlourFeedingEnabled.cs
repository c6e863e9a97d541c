/*
 * Has no members of its own, so it sends whatever arguments the base class defines.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.FeedPlan;

namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class IsMilkParlourFeedingEnabled : BaseFeedPlanRpcMethod
	{
	}
}
