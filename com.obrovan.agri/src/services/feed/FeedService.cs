/*
 * Gives one entry point for feed data. Most calls go straight through the remote proxy: feed
 * types, feed containers, current-day feed totals, day totals, and the default cycle and
 * milk-session counts. Intake visits, animal feed settings and feed start times are handled by
 * three helper services, all built on the proxy's channel. Obsolete members either do nothing or
 * rebuild old result shapes (FixedAmount, FeedAdministration, absolute start times) from the newer
 * data. A completed feed start arrives from the server through OnDWebEvent and is raised as
 * FeedstartCompleted.
 */
#pragma warning disable 1591
#region

using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.administration;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.start;
using com.obrovan.agri.services.feed.administration;
using com.obrovan.agri.services.feed.container;
using com.obrovan.agri.services.feed.fixedamount;
using com.obrovan.agri.services.feed.intake;
using com.obrovan.agri.services.feed.profile;
using com.obrovan.agri.services.feed.start;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;

#endregion

namespace com.obrovan.agri.services.feed
{
	/// <summary>
	/// ServiceProxy is the FeedServiceProxy passed to the base constructor. The FeedIntakeService
	/// members are met by forwarding to m_feedIntakeService rather than by inheriting an
	/// implementation.
	/// </summary>
	public class FeedService : BaseDWebService<FeedServiceProxy>, FeedIntakeService, IFeedService
	{
		#region EVENTHANDLERS
		/// <summary>
		/// Raised only from OnDWebEvent, with arguments that wrap the received
		/// FeedStartCompletedEvent.
		/// </summary>
		public event FeedstartCompletedEventHandler FeedstartCompleted;

		#endregion

		#region events

		/// <summary>
		/// Declares a single event template, for FeedStartCompletedEvent, which is the same event
		/// type OnDWebEvent checks for before raising FeedstartCompleted.
		/// </summary>
		protected override List<EventTemplate> GetServiceEvents()
		{
			return new List<EventTemplate> { new EventTemplate(new FeedStartCompletedEvent()) };
		}

		#endregion
		#region attributes

		/// <summary>
		/// Built in the constructor and released in Dispose. It serves the feed intake members at
		/// the end of the class.
		/// </summary>
		private readonly FeedIntakeService m_feedIntakeService;
		/// <summary>
		/// Source of the per-animal FixedAmounts dictionary, keyed by (FeedingLocationCategory,
		/// FeedType). Every obsolete fixed-amount method reads this dictionary or writes it back.
		/// </summary>
		private readonly AnimalFeedSettingsService animalFeedSettingsService;
		/// <summary>
		/// Backs both the newer GetFeedStartTime(category) and the obsolete start-time methods,
		/// which always ask for OTHER.
		/// </summary>
		private readonly FeedStartService _feedStartService;

		#endregion

		#region INTERFACE BaseDWebObject
		/**
         * Constructor that uses default DWebChannel
         */

		public FeedService() : this(DWebChannel.GetChannel()) { }

		/// <summary>
		/// The helpers are built from the Channel property, which is read after the base
		/// constructor has stored the proxy. All three helpers therefore share the channel the
		/// proxy was created with.
		/// </summary>
		public FeedService(DWebChannel channel) : base(new FeedServiceProxy(channel))
		{
			m_feedIntakeService = new FeedIntakeServiceImpl(Channel);
			animalFeedSettingsService = new AnimalFeedSettingsService(Channel);
			_feedStartService = new FeedStartService(Channel);
		}

		/// <summary>
		/// Calls Dispose on the three helper services first, then on the base.
		/// </summary>
		public override void Dispose()
		{
			m_feedIntakeService.Dispose();
			animalFeedSettingsService.Dispose();
			_feedStartService.Dispose();
			base.Dispose();
		}

		/**
         * Callback for server data events. It checks the type of the event, and raises
         * FeedstartCompleted for a completed feed start.
         *
         * @param evt The event received
         */

		public override void OnDWebEvent(AbstractServerDataEvent evt)
		{
			// Events of any other type are ignored. The null check means nothing is raised when
			// there are no subscribers.
			if (evt is FeedStartCompletedEvent&&FeedstartCompleted!=null)
			{
				FeedstartCompleted(this, new FeedstartCompletedEventArgs((FeedStartCompletedEvent) evt));
			}
		}

        #endregion
        #region IFeedStartService

        /// <summary>
        /// Empty body: calling it has no effect.
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
	    public void UpdateFeedStartTime(DateTime FeedStartTime)
	    {
	    }

        [Obsolete("This method is obsolete, please use GetFeedStartTime with a FeedingLocationCategory. This method calls that one with OTHER.")]
        public DateTime GetFeedStartTime()
        {
            // The helper returns a time of day as a nullable TimeSpan.
            var feedStartTime = _feedStartService.GetFeedStartTime(FeedingLocationCategory.OTHER);
            // Adds the time of day to today's midnight, so 06:00 becomes today at 06:00.
            // DateTime.MinValue stands for "no start time configured".
            return feedStartTime.HasValue ? DateTime.Today.Add(feedStartTime.Value) : DateTime.MinValue;
        }

        [Obsolete("This method is obsolete, please use GetFeedStartTime with a FeedingLocationCategory. This method calls that one with OTHER.")]
        public DateTime GetLastNormalFeedStartTime()
        {
            // Returns the most recent start at or before now. For example, with a start time of
            // 06:00, a call at 05:00 first builds today 06:00, finds it in the future and steps
            // back to yesterday 06:00. A call at 07:00 keeps today 06:00.
            var feedStartTime = _feedStartService.GetFeedStartTime(FeedingLocationCategory.OTHER);
            if (feedStartTime.HasValue)
            {
                var today = DateTime.Today.Add(feedStartTime.Value);
                if (today > DateTime.Now)
                {
                    today = today.AddDays(-1);
                }
                return today;
            }
            // Same MinValue result as GetFeedStartTime when no start time is set.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Empty body: no feed start is triggered.
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        public void FeedStartNow()
	    {
	    }

        #endregion

        #region IFeedSettingsService


        #region FeedType
        /// <summary>
        /// The feed type methods log at info level and then forward to the proxy unchanged. Results
        /// and failures come from the proxy.
        /// </summary>
        public FeedType GetFeedType(int FeedTypeID)
        {
            CLogger.Info(GetType(), "getting feedtype " + FeedTypeID);
            return ServiceProxy.getFeedType(FeedTypeID);
        }

        public List<FeedType> GetFeedTypes()
        {
            CLogger.Info(GetType(), "getting feedtypes");
            return ServiceProxy.getFeedTypes();
        }

        public void AddFeedType(FeedType feed)
        {
            CLogger.Info(GetType(), "adding feedtype: " + feed);
            ServiceProxy.addFeedType(feed);
        }

        public void ModifyFeedType(FeedType feed)
        {
            CLogger.Info(GetType(), "modifing feedtype: " + feed);
            ServiceProxy.modifyFeedType(feed);
        }

        public void RemoveFeedType(int FeedTypeID)
        {
            CLogger.Info(GetType(), "modifing feedtype: " + FeedTypeID);
            ServiceProxy.removeFeedType(FeedTypeID);
        }
        #endregion

        #region FeedContainer

        /// <summary>
        /// Empty body: stock levels are not changed.
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        public void StockChange(int ContainerID, int StockChange)
	    {
	    }

        /// <summary>
        /// Empty body, like StockChange.
        /// </summary>
        [Obsolete("This method is obsolete, and not implemented anymore")]
        public void SetStockLevel(int ContainerID, int StockLevel)
	    {
	    }

	    /// <summary>
	    /// Feed container methods follow the same log-then-forward pattern as the feed type
	    /// methods.
	    /// </summary>
	    public void AddFeedContainer(FeedContainer container)
        {
            CLogger.Info(GetType(), "addFeedContainer: " + container);
            ServiceProxy.AddFeedContainer(container);
        }

        public void ModifyFeedContainer(FeedContainer container)
        {
            CLogger.Info(GetType(), "modifyFeedContainer: " + container);
            ServiceProxy.ModifyFeedContainer(container);
        }

        public void RemoveFeedContainer(int containerID)
        {
            CLogger.Info(GetType(), "remove container : " + containerID);
            ServiceProxy.RemoveFeedContainer(containerID);
        }

        /// <summary>
        /// Takes no ID and forwards a single proxy call that clears containers, not one call per
        /// container.
        /// </summary>
        public void RemoveFeedContainers()
        {
            CLogger.Info(GetType(), "remove containers: ");
            ServiceProxy.RemoveFeedContainers();
        }

        public FeedContainer GetFeedContainer(int containerID)
        {
            CLogger.Info(GetType(), "getFeedContainer: " + containerID);
            return ServiceProxy.GetFeedContainer(containerID);
        }

        public List<FeedContainer> GetFeedContainers()
        {
            CLogger.Info(GetType(), "getFeedContainers");
            return ServiceProxy.GetFeedContainers();
        }
        #endregion
        #endregion

        #region IFeedAdministrationService
        #region url liaison

        [Obsolete("This method is obsolete. Please use the new method UpdateCurrentFeedTotal with a FeedingLocationCategory. This methods uses MILK_PARLOUR as category for MILK_PARLOUR_CONCENTRATE, and OTHER for anything else.")]
        public void UpdateCurrentFeedTotal(int animalID, int feedTypeID, FeedProfileGroup profileGroup, int feedTotal)
        {
            // Converts the profile group to a category with GetFeedingLocationCategory and
            // forwards to the category overload.
            UpdateCurrentFeedTotal(animalID, feedTypeID, profileGroup.GetFeedingLocationCategory(), feedTotal);
        }

        public void UpdateCurrentFeedTotal(int animalID, int feedTypeID, FeedingLocationCategory category, int feedTotal)
        {
            ServiceProxy.updateCurrentFeedTotal(animalID, feedTypeID, category, feedTotal);
        }

        public List<FeedDataCurrentDay> GetFeedDataCurrentDay(int animalID)
        {
            return ServiceProxy.getFeedDataCurrentDay(animalID);
        }

        public List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days, int animalId)
        {
            // The argument order differs between the two calls here: days comes first and the
            // animal ID second.
            return ServiceProxy.getFeedDayTotalsForNumberOfDays(days, animalId);
        }

        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDayForAnimal and GetFeedDayTotalsForNumberOfDays")]
        public List<FeedAdministration> GetAdministrations(int animalID)
        {
            CLogger.Info(GetType(), "GetAdministrations " + animalID);
            var dataCurrentDays = GetFeedDataCurrentDay(animalID);
            // Asks for exactly MAX_HISTORY days, the same length as the arrays that
            // ConvertToAdministrations fills.
            var dayTotals = GetFeedDayTotalsForNumberOfDays((int)Feed_History.MAX_HISTORY, animalID);

            return ConvertToAdministrations(dataCurrentDays, dayTotals);
        }

        public List<FeedDataCurrentDay> GetFeedDataCurrentDay(int animalID, int feedTypeId)
        {
            return ServiceProxy.getFeedDataCurrentDay(animalID, feedTypeId);
        }

        public List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days, int animalID, int feedTypeId)
        {
            return ServiceProxy.getFeedDayTotalsForNumberOfDays(days, animalID, feedTypeId);
        }

        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDay and GetFeedDayTotalsForNumberOfDays")]
        public List<FeedAdministration> GetAdministrationsOfFeedtype(int animalID, int feedTypeID)
        {
            CLogger.Info(GetType(), "GetAdministrationsOfFeedtype " + animalID + " " + feedTypeID);

            var dataCurrentDays = GetFeedDataCurrentDay(animalID, feedTypeID);
            // Same as GetAdministrations(animalID), with both queries narrowed to one feed type.
            var dayTotals = GetFeedDayTotalsForNumberOfDays((int)Feed_History.MAX_HISTORY, animalID, feedTypeID);

            return ConvertToAdministrations(dataCurrentDays, dayTotals);
        }

        public List<FeedDataCurrentDay> GetFeedDataCurrentDay()
        {
            return ServiceProxy.getFeedDataCurrentDay();
        }

        public List<FeedDayTotals> GetFeedDayTotalsForNumberOfDays(int days)
        {
            return ServiceProxy.getFeedDayTotalsForNumberOfDays(days);
        }

        [Obsolete("This method is obsolete. Please use the new method as GetFeedDataCurrentDay and GetFeedDayTotalsForNumberOfDays")]
        public List<FeedAdministration> GetAdministrations()
        {
            CLogger.Info(GetType(), "getAdministrations ");

            var dataCurrentDays = GetFeedDataCurrentDay();
            // Fetches current-day data and history for all animals. The conversion then matches
            // totals to each record only by category and feed type, not by animal.
            var dayTotals = GetFeedDayTotalsForNumberOfDays((int)Feed_History.MAX_HISTORY);

            return ConvertToAdministrations(dataCurrentDays, dayTotals);
        }

        /// <summary>
        /// Builds one FeedAdministration per current-day record whose category is OTHER or
        /// MILK_PARLOUR. Records in any other category are dropped, so the result can be shorter
        /// than the input. Each kept record gets its matching day totals, newest first, copied into
        /// two arrays of length MAX_HISTORY.
        /// </summary>
        private static List<FeedAdministration> ConvertToAdministrations(List<FeedDataCurrentDay> dataCurrentDays, List<FeedDayTotals> dayTotals)
        {
            var resultList = new List<FeedAdministration>();
            foreach (var dataCurrentDay in dataCurrentDays)
            {
                FeedAdministration feedAdministration = null;
                switch (dataCurrentDay.FeedingLocationCategory)
                {
                    case FeedingLocationCategory.OTHER:
                        // Only OTHER records carry cycle and period balances. MILK_PARLOUR records
                        // get the plain parlour type with no balances.
                        feedAdministration = new CyclePeriodFeedAdministration();
                        (feedAdministration as CyclePeriodFeedAdministration).CycleBalance = dataCurrentDay.CycleBalance;
                        (feedAdministration as CyclePeriodFeedAdministration).PeriodBalance = dataCurrentDay.PeriodBalance;
                        break;
                    case FeedingLocationCategory.MILK_PARLOUR:
                        feedAdministration = new MilkParlourFeedAdministration();
                        break;
                }
                if (feedAdministration != null)
                {
                    // Matches day totals on both category and feed type. Sorting newest first puts
                    // index 0 on the most recent day, and the reset time is read from that day.
                    var feedDayTotals = dayTotals
                        .Where(x => x.FeedingLocationCategory == dataCurrentDay.FeedingLocationCategory &&
                                    x.FeedTypeId == dataCurrentDay.FeedTypeId)
                        .OrderByDescending(x => x.FeedDayStart).ToList();

                    feedAdministration.FeedType = dataCurrentDay.FeedTypeId;
                    var lastDayTotals = feedDayTotals.FirstOrDefault();
                    // Stays null when no day totals match this category and feed type.
                    feedAdministration.LastAdministrationResetDateTime = lastDayTotals != null ? lastDayTotals.FeedDayStart : null;
                    feedAdministration.LastCalculationDateTime = dataCurrentDay.LastCalculationTime;
                    feedAdministration.LastFeedTransactionDateTime = dataCurrentDay.LastTransactionTime;
                    var feedTotals = new int[(int)Feed_History.MAX_HISTORY];
                    var totalFeds = new int[(int)Feed_History.MAX_HISTORY];
                    // Days are padded or cut to MAX_HISTORY. If three totals match, with starts on
                    // D, D-1 and D-2, indexes 0 to 2 hold them and every later index is 0. Totals
                    // beyond MAX_HISTORY are not copied.
                    for (int i = 0; i < (int)Feed_History.MAX_HISTORY; i++)
                    {
                        // ElementAtOrDefault returns null past the end of the list, and such a
                        // slot then keeps 0 in both arrays.
                        var totals = feedDayTotals.ElementAtOrDefault(i);
                        int feedTotal = 0;
                        int totalFeed = 0;
                        if (totals != null)
                        {
                            feedTotal = totals.FeedTotal;
                            totalFeed = totals.FeedTotalFed;
                        }
                        feedTotals[i] = feedTotal;
                        totalFeds[i] = totalFeed;
                    }
                    feedAdministration.FeedTotal = feedTotals;
                    feedAdministration.TotalFed = totalFeds;

                    resultList.Add(feedAdministration);
                }
            }
            return resultList;
        }


        #endregion
        #region fixed amount

        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        public List<FixedAmount> GetFixedAmounts(int livestockId)
        {
            // Rebuilds old FixedAmount objects from the animal feed settings. If there are no
            // settings, the result is an empty list, not null.
            var animalFeedSettings = animalFeedSettingsService.GetAnimalFeedSettings(livestockId);
            var result = new List<FixedAmount>();
            if (animalFeedSettings != null)
            {
                foreach (var pair in animalFeedSettings.FixedAmounts)
                {
                    var amount = new FixedAmount();
                    amount.Amount = pair.Value;
                    // The feed type ID comes from the FeedType object in the key, not from a
                    // separate field.
                    amount.FeedTypeID = pair.Key.Item2.FeedTypeID;
                    // Always reported at animal level, because the settings are stored per animal.
                    amount.Level = livestock.LivestockLevel.ANIMAL;
                    amount.LivestockID = animalFeedSettings.AnimalId;
                    // Only two profile groups come back: MILK_PARLOUR maps to
                    // MILK_PARLOUR_CONCENTRATE, and any other category maps to NORMAL_CONCENTRATE.
                    amount.ProfileGroup = pair.Key.Item1 == FeedingLocationCategory.MILK_PARLOUR
                        ? FeedProfileGroup.MILK_PARLOUR_CONCENTRATE
                        : FeedProfileGroup.NORMAL_CONCENTRATE;
                    result.Add(amount);
                }
            }
            return result;
        }

        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        public FixedAmount GetFixedAmount(int livestockID, FeedProfileGroup profileGroup, int feedtypeID)
        {
            var animalFeedSettings = animalFeedSettingsService.GetAnimalFeedSettings(livestockID);
            FixedAmount amount = null;
            if (animalFeedSettings != null)
            {
                // Finds the entry for the feed type and the profile group's category. Only the
                // first match is used.
                var pair = animalFeedSettings.FixedAmounts.FirstOrDefault(x =>
                    x.Key.Item2.FeedTypeID == feedtypeID && x.Key.Item1 == profileGroup.GetFeedingLocationCategory());
                // FirstOrDefault on a dictionary returns a default KeyValuePair (null key, value
                // 0) when nothing matches. Comparing against that default detects "not found", and
                // null is returned.
                if (!pair.Equals(default(KeyValuePair<Tuple<FeedingLocationCategory, FeedType>, int>)))
                {
                    amount = new FixedAmount();
                    amount.Amount = pair.Value;
                    amount.FeedTypeID = pair.Key.Item2.FeedTypeID;
                    amount.Level = livestock.LivestockLevel.ANIMAL;
                    amount.LivestockID = animalFeedSettings.AnimalId;
                    amount.ProfileGroup = pair.Key.Item1 == FeedingLocationCategory.MILK_PARLOUR ? FeedProfileGroup.MILK_PARLOUR_CONCENTRATE : FeedProfileGroup.NORMAL_CONCENTRATE;
                }
            }
            return amount;
        }

        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        public void ModifyFixedAmount(FixedAmount fixedAmount)
        {
            // Modify and Add share one upsert path, so modifying an amount that does not exist yet
            // adds it.
            CheckAnimalFeedSettingsForFixedAmount(fixedAmount);
        }

        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        public void RemoveFixedAmount(int livestockID, FeedProfileGroup profileGroup, int feedTypeID)
        {
            var animalFeedSettings = animalFeedSettingsService.GetAnimalFeedSettings(livestockID);
            if (animalFeedSettings != null)
            {
                // Searches the keys directly, so a missing match gives a null tuple rather than a
                // default pair.
                var pair = animalFeedSettings.FixedAmounts.Keys.FirstOrDefault(x =>
                    x.Item2.FeedTypeID == feedTypeID &&
                    x.Item1 == profileGroup.GetFeedingLocationCategory());
                if (pair != null)
                {
                    // Removes the entry from the fetched settings object and writes the whole
                    // object back. Nothing is written when no entry matches or when there are no
                    // settings.
                    animalFeedSettings.FixedAmounts.Remove(pair);
                    animalFeedSettingsService.ModifyAnimalFeedSettings(animalFeedSettings);
                }
            }
        }

        [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
        public void AddFixedAmount(FixedAmount amount)
        {
            CheckAnimalFeedSettingsForFixedAmount(amount);
        }

        /// <summary>
        /// Inserts or overwrites one fixed amount. It fetches the animal's settings and uses their
        /// dictionary, or a new one when there are none. It builds the key from the category and a
        /// FeedType fetched from the proxy, then assigns the amount through the indexer, which adds
        /// the key or replaces its value. Whether an existing entry is replaced depends on how the
        /// key tuple and its FeedType compare for equality.
        /// </summary>
        private void CheckAnimalFeedSettingsForFixedAmount(FixedAmount fixedAmount)
        {
            var animalFeedSettings = animalFeedSettingsService.GetAnimalFeedSettings(fixedAmount.LivestockID);
            // When settings exist, this is their own dictionary, so the assignment below changes
            // the fetched settings in place.
            var fixedAmounts = animalFeedSettings != null
                ? animalFeedSettings.FixedAmounts
                : new Dictionary<Tuple<FeedingLocationCategory, FeedType>, int>();

            // Calls GetFeedType, which makes one more proxy round trip for every add or modify.
            var key = Tuple.Create(fixedAmount.ProfileGroup.GetFeedingLocationCategory(),
                GetFeedType(fixedAmount.FeedTypeID));

            fixedAmounts[key] = fixedAmount.Amount;

            // No settings, or settings with AnimalId -1, are treated as not stored yet. A new
            // settings object is created with the livestock ID and the filled dictionary, and it
            // is sent with Add instead of Modify.
            if (animalFeedSettings == null || animalFeedSettings.AnimalId == -1)
            {
                animalFeedSettings = new AnimalFeedSettings();
                animalFeedSettings.AnimalId = fixedAmount.LivestockID;
                animalFeedSettings.FixedAmounts = fixedAmounts;
                animalFeedSettingsService.AddAnimalFeedSettings(animalFeedSettings);
            }
            else
            {
                // Writes back the fetched object, whose dictionary already holds the new amount.
                animalFeedSettingsService.ModifyAnimalFeedSettings(animalFeedSettings);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The feed intake methods forward to m_feedIntakeService without logging.
        /// </summary>
        public bool AddFeedIntakeVisit(FeedIntakeVisit feedIntakeVisit)
        {
            return m_feedIntakeService.AddFeedIntakeVisit(feedIntakeVisit);
        }

        public List<FeedIntakeVisit> GetFeedIntakeVisitsBelongingToVisit(int visitID)
        {
            return m_feedIntakeService.GetFeedIntakeVisitsBelongingToVisit(visitID);
        }

        public void RemoveFeedIntakeVisitsOfAnimal(int animalID, DateTime dateBefore)
        {
            m_feedIntakeService.RemoveFeedIntakeVisitsOfAnimal(animalID, dateBefore);
        }

        public List<FeedIntakeSummary> GetFeedIntakeSummaries(int animalID, DateTime? summaryStart, DateTime? summaryEnd)
        {
            return m_feedIntakeService.GetFeedIntakeSummaries(animalID, summaryStart, summaryEnd);
        }

        /// <summary>
        /// Returns the raw time of day, or null, for the given category, leaving it to the caller
        /// to combine it with a date.
        /// </summary>
        public TimeSpan? GetFeedStartTime(FeedingLocationCategory feedingLocationCategory)
        {
            return _feedStartService.GetFeedStartTime(feedingLocationCategory);
        }


        #region IEnableDisableFeedTableService

        [Obsolete("This method is obsolete, and not implemented anymore")]
        public bool isLivestockFeedTableEnabled(int id)
	    {
	        // Always returns false, whatever the ID.
	        return false;
	    }

	    [Obsolete("This method is obsolete, and not implemented anymore")]
	    public void disableLivestockFeedTable(livestock.LivestockLevel level, int livestockId)
        {
	    }
        #endregion

        #region IFeedingNumberService

        [Obsolete("This method is obsolete, please use GetDefaultNumberOfCycles")]
        public int? GetNumberOfCycles(int livestockId, FeedProfileGroup profileGroup)
	    {
	        // Ignores livestockId and profileGroup and returns the system-wide default from the
	        // proxy.
	        return GetDefaultNumberOfCycles();
	    }

	    [Obsolete("This method is obsolete, please use GetDefaultNumberOfMilkSessions")]
	    public int? GetNumberOfMilkSessions(int livestockId, FeedProfileGroup profileGroup)
	    {
	        // Like GetNumberOfCycles, ignores its arguments and returns the proxy default.
	        return GetDefaultNumberOfMilkSessions();
	    }

	    public int? GetDefaultNumberOfMilkSessions()
        {
            // Nullable result, passed through from the proxy unchanged.
            return ServiceProxy.GetDefaultNumberOfMilkSessions();
        }

        public int? GetDefaultNumberOfCycles()
        {
            // Nullable result, passed through from the proxy unchanged.
            return ServiceProxy.GetDefaultNumberOfCycles();
        }
        #endregion
    }
}
