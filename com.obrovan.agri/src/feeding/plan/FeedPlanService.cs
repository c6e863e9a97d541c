/*
 * Wraps FeedPlanServiceProxy: each public method passes its arguments to the proxy method of the
 * same name and returns that result unchanged. The parameterless constructor uses
 * DWebChannel.GetChannel(), while the other uses a given channel. No service events are
 * registered, and OnDWebEvent ignores every event, so nothing is cached here and every call goes
 * to the proxy.
 */
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.feeding.plan
{
    public class FeedPlanService : BaseDWebService<FeedPlanServiceProxy>, IFeedPlanService
    {
        /// <summary>
        /// ServiceManager uses this constructor when it has no DWebChannel of its own.
        /// </summary>
        public FeedPlanService() : this(DWebChannel.GetChannel())
        {
        }

        public FeedPlanService(DWebChannel channel) : base(new FeedPlanServiceProxy(channel))
        {
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        public void SetFeedPlanIDForAnimal(int animalID, int feedPlanID)
        {
            ServiceProxy.SetFeedPlanIDForAnimal(animalID, feedPlanID);
        }

        public int GetUnknownAnimalsFeedPlanId()
        {
            return ServiceProxy.GetUnknownAnimalsFeedPlanId();
        }

        public int GetFeedPlanIDForAnimal(int animalId)
        {
            return ServiceProxy.GetFeedPlanIDForAnimal(animalId);
        }

        public List<FeedPlan> GetAllFeedPlans()
        {
            return ServiceProxy.GetAllFeedPlans();
        }

        public FeedPlan GetFeedPlan(int feedPlanId)
        {
            return ServiceProxy.GetFeedPlan(feedPlanId);
        }

        public FeedPlan GetFeedPlanForAnimal(int animalId)
        {
            return ServiceProxy.GetFeedPlanForAnimal(animalId);
        }

        public List<int> GetAnimalIDsOfFeedPlan(int feedPlanId)
        {
            return ServiceProxy.GetAnimalIDsOfFeedPlan(feedPlanId);
        }

        public bool IsMilkParlorFeedingEnabled()
        {
            return ServiceProxy.IsMilkParlorFeedingEnabled();
        }
    }
}
