/*
 * Sends one container id as the only argument of a feed-container RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedContainer;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedContainer
{
	internal class GetFeedContainer : BaseFeedContainerRpcMethod
	{
		private readonly int _containerId;

		public GetFeedContainer(int containerId)
		{
			_containerId = containerId;
		}

		/// <summary>
		/// The id is not checked, so zero or negative values are passed through unchanged.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object> { _containerId };
		}
	}
}
