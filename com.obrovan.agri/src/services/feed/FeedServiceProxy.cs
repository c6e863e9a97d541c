/*
 * Client-side RPC proxy for feed types, feed containers, current-day feed data, daily feed totals
 * and two server defaults. Each public method wraps its arguments in an RPC method object, sends
 * it through Connection.Invoke, and, for queries, converts the returned token with ToObject.
 * Methods that return void discard whatever Invoke returns. The class keeps no state beyond what
 * the base class holds and caches nothing, so every call is a separate round trip to the server.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.Contracts.Rpc;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.agri.Rpc.Methods.Feed;
using com.obrovan.agri.Rpc.Methods.FeedType;
using com.obrovan.agri.Rpc.Methods.FeedContainer;
using com.obrovan.agri.Rpc.Methods.FeedAdministration;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.administration;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.feed.container;
using com.obrovan.agri.Rpc.Methods.MinMax;

namespace com.obrovan.agri.services.feed {

	public sealed class FeedServiceProxy : BaseDWebServiceProxy {

		public FeedServiceProxy(DWebChannel channel)
                    : base(channel) {
        }

        /// <summary>
        /// Sends a Clear request with no arguments; what gets cleared is decided by the receiving
        /// side.
        /// </summary>
        public void clear() {
            Connection.Invoke(new Clear());
        }

        public FeedType getFeedType(int id) {
            // ToObject<FeedType> uses the FeedTypeConverter attached to FeedType, so the server's
            // reply must use that converter's keys.
            return Connection.Invoke(new GetFeedType(id)).ToObject<FeedType>();
        }
	    
        public List<FeedType> getFeedTypes() {
            return Connection.Invoke(new GetFeedTypes()).ToObject<List<FeedType>>();
        }
	
        public void addFeedType(FeedType feed) {
            Connection.Invoke(new AddFeedType(feed));
        }
	
        public void modifyFeedType(FeedType feed) {
            Connection.Invoke(new ModifyFeedType(feed));
        }

        public void removeFeedType(int feedTypeId) {
            Connection.Invoke(new RemoveFeedType(feedTypeId));
        }

        public void AddFeedContainer(FeedContainer container)
        {
            Connection.Invoke(new AddFeedContainer(container));
        }

        public void ModifyFeedContainer(FeedContainer container)
        {
            Connection.Invoke(new ModifyFeedContainer(container));
        }

        public void RemoveFeedContainer(int containerId)
        {
            Connection.Invoke(new RemoveFeedContainer(containerId));
        }

        public void RemoveFeedContainers()
        {
            Connection.Invoke(new RemoveFeedContainers());
        }

        public FeedContainer GetFeedContainer(int containerId)
        {
            return Connection.Invoke(new GetFeedContainer(containerId)).ToObject<FeedContainer>();
        }

        public List<FeedContainer> GetFeedContainers()
        {
            return Connection.Invoke(new GetFeedContainers()).ToObject<List<FeedContainer>>();
        }
	    
        /// <summary>
        /// All four values are forwarded unchanged, including the feeding location category.
        /// </summary>
        public void updateCurrentFeedTotal (int animalId, int feedTypeId, FeedingLocationCategory category, int feedTotal)
        {
            Connection.Invoke(new UpdateCurrentFeedTotal (animalId, feedTypeId, category, feedTotal));
        }

        /// <summary>
        /// These three overloads narrow the same query: no filter, then one animal, then one animal
        /// and one feed type.
        /// </summary>
        public List<FeedDataCurrentDay> getFeedDataCurrentDay ()
        {
            return Connection.Invoke(new GetFeedDataCurrentDay()).ToObject<List<FeedDataCurrentDay>>();
        }
        
        public List<FeedDataCurrentDay> getFeedDataCurrentDay (int animalId)
        {
            return Connection.Invoke(new GetFeedDataCurrentDay(animalId)).ToObject<List<FeedDataCurrentDay>>();
        }
        
        public List<FeedDataCurrentDay> getFeedDataCurrentDay (int animalId, int feedTypeId)
        {
            return Connection.Invoke(new GetFeedDataCurrentDay(animalId, feedTypeId)).ToObject<List<FeedDataCurrentDay>>();
        }
	    
        /// <summary>
        /// The overloads of this method take the same day count and add an animal filter, then an
        /// animal and feed type filter.
        /// </summary>
        public List<FeedDayTotals> getFeedDayTotalsForNumberOfDays(int days)
        {
            return Connection.Invoke(new GetFeedDayTotalsForNumberOfDays (days)).ToObject<List<FeedDayTotals>>();
        }
	    
        public List<FeedDayTotals> getFeedDayTotalsForNumberOfDays(int days, int animalId)
        {
            return Connection.Invoke(new GetFeedDayTotalsForNumberOfDays (days, animalId)).ToObject<List<FeedDayTotals>>();
        }
	    
        public List<FeedDayTotals> getFeedDayTotalsForNumberOfDays(int days, int animalId, int feedTypeId)
        {
            return Connection.Invoke(new GetFeedDayTotalsForNumberOfDays (days, animalId, feedTypeId)).ToObject<List<FeedDayTotals>>();
        }
	    
        /// <summary>
        /// Defaults are looked up by an object type name and a property name, so these strings must
        /// match names the server recognises.
        /// </summary>
        public int GetDefaultNumberOfCycles()
        {
            return GetDefault ("CyclePeriodFeedSpreading", "number_of_cycles");
        }
	    
        public int GetDefaultNumberOfMilkSessions()
        {
            return GetDefault ("MilkParlourFeedSpreading", "number_of_milk_sessions");
        }
	    
        /// <summary>
        /// Shared by both default getters, it sends the two names and converts the reply to int.
        /// </summary>
        private int GetDefault(String objectType, String property)
        {
            return Connection.Invoke (new GetDefault(objectType, property)).ToObject<int>();
        }
	}

}
