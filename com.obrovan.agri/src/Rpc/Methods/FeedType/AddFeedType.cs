/*
 * Wraps one feed type object as the only argument of a feed-type RPC call; ModifyFeedType reuses
 * this.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedType;
using com.obrovan.agri.services.feed;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedType
{
	internal class AddFeedType : BaseFeedTypeRpcMethod
	{
		private readonly com.obrovan.agri.services.feed.FeedType _feedType;

		public AddFeedType(com.obrovan.agri.services.feed.FeedType feedType)
		{
			_feedType = feedType;
		}

		/// <summary>
		/// The reference is added as given, so a null feed type becomes a null entry.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object> { _feedType };
		}
	}
}
