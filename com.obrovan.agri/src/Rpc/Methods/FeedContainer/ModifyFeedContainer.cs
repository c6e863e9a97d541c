/*
 * Reuses AddFeedContainer unchanged, so it sends the same single container argument under its own
 * class name.
 */
using com.obrovan.agri.services.feed.container;

namespace com.obrovan.agri.Rpc.Methods.FeedContainer
{
	internal class ModifyFeedContainer : AddFeedContainer
	{
		public ModifyFeedContainer(com.obrovan.agri.services.feed.container.FeedContainer feedContainer)
			: base(feedContainer)
		{
		}
	}
}
