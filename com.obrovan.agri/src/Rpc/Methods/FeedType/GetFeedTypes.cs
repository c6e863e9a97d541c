/*
 * Declares no members, so the feed-type base class defines everything it sends.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.FeedType;

namespace com.obrovan.agri.Rpc.Methods.FeedType
{
	internal class GetFeedTypes : BaseFeedTypeRpcMethod
	{
	}
}
