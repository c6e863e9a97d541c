/*
 * Sends one feed type id as the only argument of a feed-type RPC call, with no range check on the
 * id.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedType;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedType
{
	internal class RemoveFeedType : BaseFeedTypeRpcMethod
	{
		private readonly int _feedTypeId;

		public RemoveFeedType(int feedTypeId)
		{
			_feedTypeId = feedTypeId;
		}

		protected override List<object> Arguments()
		{
			return new List<object> { _feedTypeId };
		}
	}
}
