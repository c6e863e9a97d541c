/*
 * Sends one feed type id as the only argument of a feed-type RPC call.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedType;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedType
{
	internal class GetFeedType : BaseFeedTypeRpcMethod
	{
		private readonly int _id;

		public GetFeedType(int id)
		{
			_id = id;
		}

		protected override List<object> Arguments()
		{
			return new List<object> { _id };
		}
	}
}
