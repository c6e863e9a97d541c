/*
 * Sends one animal id as the only argument of a feed-plan RPC call; GetFeedPlanIdForAnimal
 * inherits this unchanged.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedPlan;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class GetFeedPlanForAnimal : BaseFeedPlanRpcMethod
	{
		private readonly int _animalId;

		public GetFeedPlanForAnimal(int animalId)
		{
			_animalId = animalId;
		}

		protected override List<object> Arguments()
		{
			return new List<object> { _animalId };
		}
	}
}
