using System;
using com.obrovan.agri.Rpc.Methods.FeedStart;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.JavaClasses;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.feeding.start
{
    public class FeedStartServiceProxy : BaseDWebServiceProxy
    {
        public FeedStartServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        /// <summary>
        /// The unit answers a time of day (LocalTime), or null when the category has no feed start.
        /// </summary>
        public TimeSpan? GetFeedStartTime(FeedingLocationCategory feedingLocationCategory)
        {
            return Connection.Invoke(new GetFeedStartTime(feedingLocationCategory)).ToObject<LocalTime>()?.TimeSpan();
        }
    }
}
