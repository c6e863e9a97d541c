/*
 * Passes one feed-intake visit object as the only argument of a feed-intake RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedIntake;
using com.obrovan.agri.services.feed.intake;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedIntake
{
	internal class AddFeedIntakeVisit : BaseFeedIntakeRpcMethod
	{
		private readonly FeedIntakeVisit _feedIntakeVisit;

		public AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit)
		{
			_feedIntakeVisit = feedIntakeVisit;
		}

		/// <summary>
		/// The visit reference is added unchanged, so a null visit becomes a null entry.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object> { _feedIntakeVisit };
		}
	}
}
