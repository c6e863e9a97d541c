/*
 * Sends an animal id and a feed-plan id as the arguments of a feed-plan RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedPlan;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class SetFeedPlanIdForAnimal : BaseFeedPlanRpcMethod
	{
		private readonly int _animalId;
		private readonly int _feedPlanId;

		public SetFeedPlanIdForAnimal(int animalId, int feedPlanId)
		{
			_animalId = animalId;
			_feedPlanId = feedPlanId;
		}

		protected override List<object> Arguments()
		{
			// Order matters: the animal id comes first and the plan id second, so (12, 4) gives
			// [12, 4].
			return new List<object> { _animalId, _feedPlanId };
		}
	}
}
