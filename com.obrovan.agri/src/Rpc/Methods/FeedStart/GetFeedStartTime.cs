/*
 * Asks a feed-start RPC call for a start time, passing one feeding location category.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedStart;
using com.obrovan.agri.feeding;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedStart
{
    internal class GetFeedStartTime : BaseFeedStartRpcMethod
    {
        private readonly FeedingLocationCategory _feedingLocationCategory;

        public GetFeedStartTime(FeedingLocationCategory feedingLocationCategory)
        {
            _feedingLocationCategory = feedingLocationCategory;
        }

        protected override List<object> Arguments()
        {
            // The enum is added boxed rather than cast to int, so its wire form depends on how the
            // RPC layer serializes enums.
            return new List<object> { _feedingLocationCategory };
        }
    }
}
