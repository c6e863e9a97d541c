/*
 * RPC proxy for feed intake. Each method wraps its arguments in a method object, sends it with
 * Connection.Invoke and converts the reply with ToObject. AddFeedIntakeVisit returns the server's
 * boolean, while RemoveFeedIntakeVisitsOfAnimal discards the reply.
 */
using com.obrovan.dweb.Contracts.Rpc;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.agri.Rpc.Methods.FeedIntake;
using System;
using System.Collections.Generic;

namespace com.obrovan.agri.services.feed.intake {
    public class FeedIntakeServiceProxy : BaseDWebServiceProxy {

        public FeedIntakeServiceProxy (DWebChannel channel) 
                                    : base (channel) {
        }
        
        public bool AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit)
        {
            return Connection.Invoke (new AddFeedIntakeVisit(feedIntakeVisit)).ToObject<bool>();
        }
        
        public List<FeedIntakeVisit> GetFeedIntakeVisitsBelongingToVisit(int visitId) {
            return Connection.Invoke(new GetFeedIntakeVisitsBelongingToVisit(visitId)).ToObject<List<FeedIntakeVisit>>();
        }
        
        public void RemoveFeedIntakeVisitsOfAnimal(int animalId, DateTime dateBefore) {
            // dateBefore is forwarded as is, so how its Kind is handled depends on the method
            // object and the server.
            Connection.Invoke(new RemoveFeedIntakeVisitsOfAnimal(animalId, dateBefore));
        }
        
        public List<FeedIntakeSummary> GetFeedIntakeSummaries(int animalId, DateTime? summaryStart, DateTime? summaryEnd) {
            return Connection.Invoke (new GetFeedIntakeSummaries(animalId, summaryStart, summaryEnd)).ToObject<List<FeedIntakeSummary>>();
        }
	}
}
