/*
 * Inherits the single container-id argument of GetFeedContainer and adds nothing.
 */
namespace com.obrovan.agri.Rpc.Methods.FeedContainer
{
	internal class RemoveFeedContainer : GetFeedContainer
	{
		public RemoveFeedContainer(int containerId)
			: base(containerId)
		{
		}
	}
}
