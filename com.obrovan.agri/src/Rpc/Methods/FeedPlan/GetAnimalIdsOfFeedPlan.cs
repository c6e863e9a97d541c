/*
 * Sends the same single feed-plan id argument as GetFeedPlan and adds nothing.
 */
namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class GetAnimalIdsOfFeedPlan : GetFeedPlan
	{
		public GetAnimalIdsOfFeedPlan(int feedPlanId)
			: base(feedPlanId)
		{
		}
	}
}
