/*
 * Sends exactly what AddFeedType sends, one feed type object, and adds no members.
 */
using com.obrovan.agri.services.feed;

namespace com.obrovan.agri.Rpc.Methods.FeedType
{
	internal class ModifyFeedType : AddFeedType
	{
		public ModifyFeedType(com.obrovan.agri.services.feed.FeedType feedType)
			: base(feedType)
		{
		}
	}
}
