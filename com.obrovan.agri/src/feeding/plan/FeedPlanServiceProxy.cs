/*
 * Wraps the feed plan calls. Each public method builds one request object from the FeedPlan RPC
 * namespace, sends it with a single Invoke on the inherited Connection, and converts the reply
 * with ToObject into the declared return type. No state is kept between calls, so the methods can
 * be called in any order.
 */
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using System.Collections.Generic;
using com.obrovan.agri.Rpc.Methods.FeedPlan;

namespace com.obrovan.agri.feeding.plan
{
    public class FeedPlanServiceProxy : BaseDWebServiceProxy
    {
        public FeedPlanServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        /// <summary>
        /// The reply from Invoke is discarded, so callers get no success flag back, unlike the
        /// boolean results of the feed settings proxy.
        /// </summary>
        public void SetFeedPlanIDForAnimal(int animalId, int feedPlanId)
        {
            Connection.Invoke(new SetFeedPlanIdForAnimal(animalId, feedPlanId));
        }

        public int GetUnknownAnimalsFeedPlanId()
        {
            return Connection.Invoke(new GetUnknownAnimalsFeedPlanId()).ToObject<int>();
        }

        public int GetFeedPlanIDForAnimal(int animalId)
        {
            return Connection.Invoke(new GetFeedPlanIdForAnimal(animalId)).ToObject<int>();
        }

        public List<FeedPlan> GetAllFeedPlans()
        {
            return Connection.Invoke(new GetAllFeedPlans()).ToObject<List<FeedPlan>>();
        }

        public FeedPlan GetFeedPlan(int feedPlanId)
        {
            return Connection.Invoke(new GetFeedPlan(feedPlanId)).ToObject<FeedPlan>();
        }

        public FeedPlan GetFeedPlanForAnimal(int animalId)
        {
            return Connection.Invoke(new GetFeedPlanForAnimal(animalId)).ToObject<FeedPlan>();
        }

        public List<int> GetAnimalIDsOfFeedPlan(int feedPlanId)
        {
            return Connection.Invoke(new GetAnimalIdsOfFeedPlan(feedPlanId)).ToObject<List<int>>();
        }

        public bool IsMilkParlorFeedingEnabled()
        {
            return Connection.Invoke(new IsMilkParlourFeedingEnabled()).ToObject<bool>();
        }

    }
}
