/*
 * Declares the disposable contract of the feeding service: callers manage feed types and
 * containers, record per-animal feed totals by feed type and feeding location category, and read
 * current-day feed data or day totals over a number of days, for one animal, one animal and feed
 * type, or all livestock. Feed intake visits are added, listed by visit id and removed per animal
 * before a cutoff date. Callers can read the feed start time per location category and the default
 * milk session and cycle counts, and subscribe to FeedstartCompleted. Members marked obsolete
 * steer callers to the category-based, AnimalFeedSettings and default-count members.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.feed.container;
using com.obrovan.agri.services.feed.fixedamount;
using com.obrovan.agri.services.feed.profile;
using com.obrovan.agri.feeding.administration;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.services.feed.administration;
using com.obrovan.agri.services.feed.intake;
using com.obrovan.agri.feeding;

namespace com.obrovan.agri.services.feed
{
    /// <summary>
    /// Follows the .NET event pattern of a sender plus event data, so every handler added to
    /// IFeedService.FeedstartCompleted must match this signature; the sender is typed as
    /// System.Object, so any object raising the event can pass itself.
    /// </summary>
    public delegate void FeedstartCompletedEventHandler(System.Object sender, FeedstartCompletedEventArgs pe);

    /// <summary>
    /// Interface describing the functionality of the FeedingService
    /// </summary>
    public interface IFeedService : IDisposable
    {

        /// <summary>
        /// Enents to notify when feeding is started
        /// </summary>
        event FeedstartCompletedEventHandler FeedstartCompleted;

        /// <summary>
        /// Set time for next feeding period
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        void UpdateFeedStartTime(DateTime FeedStartTime);

        /// <summary>
        /// Get time feed start planned
        /// </summary>
        [Obsolete("This method is obsolete, please use GetFeedStartTime with a FeedingLocationCategory. This method calls that one with OTHER.")]
        DateTime GetFeedStartTime();

        /// <summary>
        /// Get last time, feed started
        /// </summary>
        [Obsolete("This method is obsolete, please use GetFeedStartTime with a FeedingLocationCategory. This method calls that one with OTHER.")]
        DateTime GetLastNormalFeedStartTime();


        /// <summary>
        /// Start feeding session next cycle, if planned
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        void FeedStartNow();


        /// <summary>
        /// Get the specified feedtype
        /// </summary>
        /// <param name="FeedTypeID"></param>
        FeedType GetFeedType(Int32 FeedTypeID);


        /// <summary>
        /// Get all feedtypes
        /// </summary>
        List<FeedType> GetFeedTypes();


        /// <summary>
        /// Add a new feedtype
        /// </summary>
        /// <param name="feed"></param>
        void AddFeedType(FeedType feed);


        /// <summary>
        /// Modify an existing feedtype
        /// </summary>
        /// <param name="feed"></param>
        void ModifyFeedType(FeedType feed);


        /// <summary>
        /// Remove the specified feedtype
        /// </summary>
        /// <param name="FeedTypeID"></param>
        void RemoveFeedType(Int32 FeedTypeID);


        /// <summary>
        /// Update the number of kg in the container
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        void StockChange(Int32 ContainerID, Int32 StockChange);


        /// <summary>
        /// Change the level of stock
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        void SetStockLevel(Int32 ContainerID, Int32 StockLevel);


        /// <summary>
        /// Add a new feedcontainer
        /// </summary>
        /// <param name="container"></param>
        void AddFeedContainer(FeedContainer container);

        /// <summary>
        /// Modify an existing feedcontainer
        /// </summary>
        /// <param name="container"></param>
        void ModifyFeedContainer(FeedContainer container);


        /// <summary>
        /// Remove the specified container
        /// </summary>
        /// <param name="ContainerID"></param>
        void RemoveFeedContainer(Int32 ContainerID);


        /// <summary>
        /// Remove all containers
        /// </summary>
        void RemoveFeedContainers();


        /// <summary>
        /// Get the specified feedcontainer
        /// </summary>
        /// <param name="ContainerID"></param>
        FeedContainer GetFeedContainer(int ContainerID);


        /// <summary>
        /// Get all feedcontainers
        /// </summary>
        List<FeedContainer> GetFeedContainers();


        /// <summary>
        /// Updates the current feedingsstate of the feedingsequences for the livestock
        /// </summary>
        /// <param name="animalID"></param>
        /// <param name="feedTypeID"></param>
        /// <param name="profileGroup"></param>
        [Obsolete("This method is obsolete. Please use the new method UpdateCurrentFeedTotal with a FeedingLocationCategory. This methods uses OTHER as category.")]
        void UpdateCurrentFeedTotal(Int32 animalID, Int32 feedTypeID, FeedProfileGroup profileGroup, Int32 feedTotal);

        /// <summary>
        /// Updates the current feedingsstate of the feedingsequences for the livestock
        /// </summary>
        /// <param name="animalID"></param>
        /// <param name="feedTypeID"></param>
        /// <param name="category"></param>
        void UpdateCurrentFeedTotal(Int32 animalID, Int32 feedTypeID, FeedingLocationCategory category, Int32 feedTotal);


        /// <summary>
        /// Returns the current feedingstate table for the current period for an animal
        /// </summary>
        /// <param name="animalID"></param>
        List<FeedDataCurrentDay> GetFeedDataCurrentDay(Int32 animalID);

        /// <summary>
        /// Get a table of the feedingstate of the past number of days
        /// </summary>
        /// <param name="days"></param>
        /// <param name="animalID"></param>
        List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days, Int32 animalID);

        /// <summary>
        /// Get all administrations for the specific livestock.
        /// </summary>
        /// <param name="AnimalID"></param>
        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDay and GetFeedDayTotalsForNumberOfDays")]
        List<FeedAdministration> GetAdministrations(Int32 AnimalID);

        /// <summary>
        /// Returns the current feedingstate table for the current period for an animal and feedtype
        /// </summary>
        /// <param name="animalID"></param>
        /// <param name="feedTypeId"></param>
        List<FeedDataCurrentDay> GetFeedDataCurrentDay(Int32 animalID, Int32 feedTypeId);

        /// <summary>
        /// Get a table of the feedingstate for an animal and feedtype of the past number of days
        /// </summary>
        /// <param name="days"></param>
        /// <param name="animalID"></param>
        /// <param name="feedTypeId"></param>
        List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days, Int32 animalID, Int32 feedTypeId);

        /// <summary>
        /// Get all administrations for the specific livestock with that feedtype
        /// </summary>
        /// <param name="AnimalID"></param>
        /// <param name="FeedTypeID"></param>
        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDay and GetFeedDayTotalsForNumberOfDays")]
        List<FeedAdministration> GetAdministrationsOfFeedtype(Int32 AnimalID, Int32 FeedTypeID);

        /// <summary>
        /// Returns a table with feed data for the current day for all the livestock configured.
        /// </summary>
        List<FeedDataCurrentDay> GetFeedDataCurrentDay();


        /// <summary>
        /// Gets a table with feed data over the last X number of days for all livestock configured.
        /// </summary>
        /// <param name="days"></param>
        List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days);


        /// <summary>
        /// Get all administrations for all livestock in the system.
        /// </summary>
        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDay and GetFeedDayTotalsForNumberOfDays")]
        List<FeedAdministration> GetAdministrations();


        /// <summary>
        /// Get all fixedamounts for the specified livestock
        /// </summary>
        /// <param name="LivestockID"></param>
        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        List<FixedAmount> GetFixedAmounts(Int32 LivestockID);


        /// <summary>
        /// Get a specific fixedamount
        /// </summary>
        /// <param name="LivestockID"></param>
        /// <param name="ProfileGroup"></param>
        /// <param name="FeedtypeID"></param>
        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        FixedAmount GetFixedAmount(Int32 LivestockID, FeedProfileGroup ProfileGroup, Int32 FeedtypeID);


        /// <summary>
        /// Modify a fixedamount
        /// </summary>
        /// <param name="Amount"></param>
        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        void ModifyFixedAmount(FixedAmount Amount);


        /// <summary>
        /// Remove the specified fixedamount
        /// </summary>
        /// <param name="LivestockID"></param>
        /// <param name="ProfileGroup"></param>
        /// <param name="FeedTypeID"></param>
        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        void RemoveFixedAmount(Int32 LivestockID, FeedProfileGroup ProfileGroup, Int32 FeedTypeID);


        /// <summary>
        /// Add a new fixedamount
        /// </summary>
        /// <param name="Amount"></param>
        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        void AddFixedAmount(FixedAmount Amount);

        /// <summary>
        /// Adds a feedintake
        /// </summary>
        /// <param name="feedIntakeVisit"></param>
        bool AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit);

        /// <summary>
        /// Get all feedintakevisits in a visit
        /// </summary>
        /// <param name="visitID"></param>
        List<FeedIntakeVisit> GetFeedIntakeVisitsBelongingToVisit(int visitID);

        /// <summary>
        /// Removes feedintake of an animal until a particular point in time
        /// </summary>
        /// <param name="animalID"></param>
        /// <param name="dateBefore"></param>
        void RemoveFeedIntakeVisitsOfAnimal(int animalID, DateTime dateBefore);

        /// <summary>
        /// Gets the timespan for the automatic feedstart for this type of feeding
        /// </summary>
        /// <param name="feedingLocationCategory"></param>
        Nullable<TimeSpan> GetFeedStartTime(FeedingLocationCategory feedingLocationCategory);

        /// <summary>
        /// Is the feedtable enabled
        /// </summary>
        /// <param name="id"></param>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        Boolean isLivestockFeedTableEnabled(Int32 id);


        /// <summary>
        /// Disable LiveStockFeedTable.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="livestockId"></param>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        void disableLivestockFeedTable(LivestockLevel level, int livestockId);

        /// <summary>
        /// Gets the number of cycles for a livestockid and profilegroup, if this method does not return anything -1 is returned as no cycles are allowed to be administered.
        /// </summary>
        /// <param name="livestockId"></param>
        /// <param name="profileGroup"></param>
        [Obsolete("This method is obsolete, please use GetDefaultNumberOfCycles")]
        Nullable<Int32> GetNumberOfCycles(Int32 livestockId, FeedProfileGroup profileGroup);

        /// <summary>
        /// Gets the number of average proper milking sessions for a livestockid and profilegroup, if this method does not return anything -1 is returned as no milking sessions are allowed to be administered.
        /// </summary>
        /// <param name="livestockId"></param>
        /// <param name="profileGroup"></param>
        [Obsolete("This method is obsolete, please use GetDefaultNumberOfMilkSessions")]
        Nullable<Int32> GetNumberOfMilkSessions(Int32 livestockId, FeedProfileGroup profileGroup);

        /// <summary>
        /// Gets the number of average proper milking sessions if this method does not return anything -1 is returned as no milking sessions are allowed to be administered.
        /// </summary>
        Nullable<Int32> GetDefaultNumberOfMilkSessions();

        /// <summary>
        /// Gets the number of average proper cycles if this method does not return anything -1 is returned as no cycles are allowed to be administered.
        /// </summary>
        Nullable<Int32> GetDefaultNumberOfCycles();
    }

}
