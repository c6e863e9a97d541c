using System;
using System.Collections.Generic;

namespace com.obrovan.agri.services.feed.intake
{
    /// <summary>
    /// Service for Feed intake endpoint
    /// </summary>
    public interface FeedIntakeService
    {
        /// <summary>
        /// Feed intake update
        /// Note: All the feed intakes in the visit which are not yet registered in Agri are added to the system.
        /// </summary>
        /// <param name="feedIntakeVisit"></param>
        bool AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit);

        /// <summary>
        /// Get a list of the feed intakes which are missing registration
        /// </summary>
        /// <param name="visitID"></param>
        List<FeedIntakeVisit> GetFeedIntakeVisitsBelongingToVisit(int visitID);

        /// <summary>
        /// Remove the intake visits
        /// </summary>
        /// <param name="animalID"></param>
        /// <param name="dateBefore"></param>
        void RemoveFeedIntakeVisitsOfAnimal(int animalID, DateTime dateBefore);

        /// <summary>
        /// Get a summary of the available feed intakes
        /// </summary>
        List<FeedIntakeSummary> GetFeedIntakeSummaries(int animalID, DateTime? summaryStart, DateTime? summaryEnd);

        /// <summary>
        /// Dispose the feedservice service
        /// </summary>
        void Dispose();
    }

}
