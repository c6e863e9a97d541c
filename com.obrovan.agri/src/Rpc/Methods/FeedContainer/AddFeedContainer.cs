/*
 * Wraps one feed container object as the only argument of a feed-container RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedContainer;
using com.obrovan.agri.services.feed.container;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedContainer
{
	internal class AddFeedContainer : BaseFeedContainerRpcMethod
	{
		private readonly com.obrovan.agri.services.feed.container.FeedContainer _feedContainer;

		public AddFeedContainer(com.obrovan.agri.services.feed.container.FeedContainer feedContainer)
		{
			_feedContainer = feedContainer;
		}

		/// <summary>
		/// The container goes in as given, so a null container becomes a single null entry.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object> { _feedContainer };
		}
	}
}
