/*
 * Declares no members, so everything it sends is defined by the base class.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.FeedContainer;

namespace com.obrovan.agri.Rpc.Methods.FeedContainer
{
	internal class RemoveFeedContainers : BaseFeedContainerRpcMethod
	{
	}
}
