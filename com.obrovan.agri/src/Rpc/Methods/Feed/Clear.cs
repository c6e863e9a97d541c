/*
 * A feed RPC method that adds no members to BaseFeedRpcMethod.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.Feed;

namespace com.obrovan.agri.Rpc.Methods.Feed
{
    internal class Clear : BaseFeedRpcMethod
    {
    }
}
