/*
 * Sends one feed-plan id as the only argument of a feed-plan RPC call; GetAnimalIdsOfFeedPlan
 * reuses this unchanged.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedPlan;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class GetFeedPlan : BaseFeedPlanRpcMethod
	{
		private readonly int _feedPlanId;

		public GetFeedPlan(int feedPlanId)
		{
			_feedPlanId = feedPlanId;
		}

		protected override List<object> Arguments()
		{
			return new List<object> { _feedPlanId };
		}
	}
}
