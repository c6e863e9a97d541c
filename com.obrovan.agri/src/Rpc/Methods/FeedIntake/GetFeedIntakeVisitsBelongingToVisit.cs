/*
 * Sends one visit id as the only argument of a feed-intake RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedIntake;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedIntake
{
	internal class GetFeedIntakeVisitsBelongingToVisit : BaseFeedIntakeRpcMethod
	{
		private readonly int _visitId;

		public GetFeedIntakeVisitsBelongingToVisit(int visitId)
		{
			_visitId = visitId;
		}

		/// <summary>
		/// The list holds exactly one element, the id, boxed as an int.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object> { _visitId };
		}
	}
}
