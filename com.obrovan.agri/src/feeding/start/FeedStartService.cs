/*
 * Wraps FeedStartServiceProxy to fetch the feed start time for a feeding location category. It
 * registers no service events and ignores every event it receives.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.feeding.start
{
    public class FeedStartService : BaseDWebService<FeedStartServiceProxy>, IFeedStartService
    {
        /// <summary>
        /// There is no parameterless constructor, so a channel must always be supplied.
        /// </summary>
        public FeedStartService(DWebChannel channel) : base(new FeedStartServiceProxy(channel))
        {
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        public TimeSpan? GetFeedStartTime(FeedingLocationCategory feedingLocationCategory)
        {
            return ServiceProxy.GetFeedStartTime(feedingLocationCategory);
        }
    }
}
