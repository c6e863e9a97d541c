/*
 * Feed intake service that hands each operation to a FeedIntakeServiceProxy built from the channel
 * in the constructor. It registers an empty event list and ignores incoming events, so it keeps no
 * state, and each call becomes a remote request.
 */
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.unit;
using System;
using System.Collections.Generic;

namespace com.obrovan.agri.services.feed.intake {
    
    public class FeedIntakeServiceImpl : BaseDWebService<FeedIntakeServiceProxy>, FeedIntakeService {

        public FeedIntakeServiceImpl (DWebChannel channel) : base (new FeedIntakeServiceProxy(channel)) {
        }

        /// <summary>
        /// Returning an empty list means the service registers no event templates.
        /// </summary>
        protected override List<EventTemplate> GetServiceEvents () {
            return new List<EventTemplate>();
        }

        public bool AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit) {
            return ServiceProxy.AddFeedIntakeVisit(feedIntakeVisit);
        }

        /// <summary>
        /// Incoming events are received here and then ignored.
        /// </summary>
        public override void OnDWebEvent (AbstractServerDataEvent evt) {
        }
	    
        public List<FeedIntakeVisit> GetFeedIntakeVisitsBelongingToVisit(int visitID) {
            return ServiceProxy.GetFeedIntakeVisitsBelongingToVisit(visitID);
        }
        
        public void RemoveFeedIntakeVisitsOfAnimal(int animalID, DateTime dateBefore) {
            ServiceProxy.RemoveFeedIntakeVisitsOfAnimal(animalID, dateBefore);
        }
        
        /// <summary>
        /// Null start or end times are passed on unchanged; how the server treats them is decided
        /// remotely.
        /// </summary>
        public List<FeedIntakeSummary> GetFeedIntakeSummaries(int animalID, DateTime? summaryStart, DateTime? summaryEnd) {
            return ServiceProxy.GetFeedIntakeSummaries(animalID, summaryStart, summaryEnd);
        }
	}
}
