namespace TaurusLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using com.obrovan.agri.identifier;
    using com.obrovan.agri.services.calendar.domain;
    using com.obrovan.agri.services.livestock;
    using com.obrovan.agri.services.routing;

    /// <summary>
    /// The cow information processor.
    /// </summary>
    public class CowInformationProcessor
    {
        /// <summary>
        /// The _current state.
        /// </summary>
        private readonly ITaurusState _currentState;

        /// <summary>
        /// Initializes a new instance of the <see cref="CowInformationProcessor"/> class.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        public CowInformationProcessor(ITaurusState state)
        {
            this._currentState = state;
        }

        /// <summary>
        /// The read cow information.
        /// </summary>
        /// <param name="isGea">
        /// The is gea.
        /// </param>
        /// <param name="cowInformationList">
        /// The cow information list.
        /// </param>
        public void ReadCowInformation(bool isGea, List<CowInformation> cowInformationList)
        {
            var hasFeeding = ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING");
            var fetchedFeedPlansByNumber = new Dictionary<int, com.obrovan.agri.feeding.plan.FeedPlan>();
            var unknownAnimalFeedPlanId = 0;
            if (hasFeeding)
            {
                fetchedFeedPlansByNumber =
                    ServiceManager.Current.FeedPlanService.GetAllFeedPlans().ToDictionary(feedPlan => feedPlan.Number);
                unknownAnimalFeedPlanId =
                    ServiceManager.Current.FeedPlanService.GetUnknownAnimalsFeedPlanId();
            }

            var count = 0;
            var fetchedGroupsByNumber = GetGroupsByNumber();
            var unknownAnimalGroupId = ServiceManager.Current.LivestockService.GetUnknownAnimalsGroupID();

            foreach (var cowInformation in cowInformationList)
            {
                this._currentState.SetProgress(++count);
                if (cowInformation.IsValid == false)
                {
                    Logger.LogAdis(cowInformation.AdisErrorLine);
                    Logger.Log("Cow info is not valid", LogLevel.Warning);
                    continue;
                }

                Logger.Log("Processing cow: " + cowInformation.Number, LogLevel.Info);

                var isAnimalCreated = false;
                var isAnimalChanged = false;

                var cow = GetCow(cowInformation, ref isAnimalChanged, ref isAnimalCreated);

                isAnimalChanged = this.SetResponders(cow, cowInformation, isAnimalChanged);
                isAnimalChanged = SetNumbers(cow, cowInformation, isAnimalChanged);
                isAnimalChanged = this.SetGroup(cowInformation, isAnimalChanged, fetchedGroupsByNumber, cow, unknownAnimalGroupId);

                if (isAnimalCreated == false)
                {
                    this.UpdateExistingCow(hasFeeding, fetchedFeedPlansByNumber, unknownAnimalFeedPlanId, cowInformation, isAnimalChanged, cow);
                }
                else
                {
                    this.AddNewCow(hasFeeding, fetchedFeedPlansByNumber, unknownAnimalFeedPlanId, cowInformation, cow);
                }
            }
        }

        /// <summary>
        /// The set group.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="fetchedGroupsByNumber">
        /// The fetched groups by number.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <param name="unknownAnimalGroupId">
        /// The unknown animal group id.
        /// </param>
        /// <returns>
        /// The set group.
        /// </returns>
        private bool SetGroup(
            CowInformation cowInformation,
            bool isAnimalChanged,
            Dictionary<int, Group> fetchedGroupsByNumber,
            Cow cow,
            int unknownAnimalGroupId)
        {
            if (cowInformation.Group.HasValue && cowInformation.Group.Value > 0 && cowInformation.Group.Value <= 9999)
            {
                isAnimalChanged = this.SetAnimalGroup(fetchedGroupsByNumber, cowInformation, isAnimalChanged, cow);
            }

            if (cow.GroupID == -1)
            {
                isAnimalChanged = true; // Animal group needs to be persisted.
                cow.GroupID = unknownAnimalGroupId;
                if (cowInformation.Group.HasValue)
                {
                    Logger.Log(string.Format("Read Cow, Invalid group number ! {0}", cowInformation.Group.Value), LogLevel.Warning);
                }
                    // For Unknown animals, the animal is assigned to Unknown animals group.
            }

            return isAnimalChanged;
        }

        /// <summary>
        /// The set numbers.
        /// </summary>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <returns>
        /// The set numbers.
        /// </returns>
        private static bool SetNumbers(Cow cow, CowInformation cowInformation, bool isAnimalChanged)
        {

            if (cow.UserNumber != cowInformation.Number)
            {
                isAnimalChanged = true; // Animal number has been changed.
                cow.UserNumber = cowInformation.Number;
            }

            if (cowInformation.LifeNumber != null && !string.Equals(cow.LifeNumber, cowInformation.LifeNumber))
            {
                isAnimalChanged = true; // Life number has been changed.
                cow.LifeNumber = cowInformation.LifeNumber;
            }

            return isAnimalChanged;
        }

        /// <summary>
        /// The set responders.
        /// </summary>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SetResponders(Cow cow, CowInformation cowInformation, bool isAnimalChanged)
        {
            if (cowInformation.Responder == null)
            {
                return isAnimalChanged;
            }

            if (ResponderChanged(cow.GetResponder(0), cowInformation.Responder))
            {
                isAnimalChanged = true; // Animal responder has been changed.
                cow.SetResponder(0, cowInformation.Responder);
            }

            if (cowInformation.Responder2Option && ResponderChanged(cow.GetResponder(1), cowInformation.Responder2))
            {
                isAnimalChanged = true; // Animal responder has been changed.
                if (cowInformation.Responder2 == null || "0".Equals(cowInformation.Responder2.Value))
                {
                    cow.SetResponder(1, null);
                }
                else
                {
                    cow.SetResponder(1, cowInformation.Responder2);
                }
            }

            return isAnimalChanged;
        }

        /// <summary>
        /// The get cow.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="isAnimalCreated">
        /// The is animal created.
        /// </param>
        /// <returns>
        /// The get cow.
        /// </returns>
        private static Cow GetCow(CowInformation cowInformation, ref bool isAnimalChanged, ref bool isAnimalCreated)
        {
            Cow cow = null;
            if (cowInformation.Responder != null)
            {
                cow = ServiceManager.Current.LivestockService.GetAnimalByResponder(cowInformation.Responder) as Cow;
            }

            if (cow == null)
            {
                cow = InitializeNewCow(cowInformation, out isAnimalChanged, out isAnimalCreated);
            }
            else if (cow.UserNumber == -1)
            {
                cow = InitializeUnknownExistingCow(cowInformation, out isAnimalChanged, cow);
            }

            return cow;
        }

        /// <summary>
        /// The initialize new cow.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="isAnimalCreated">
        /// The is animal created.
        /// </param>
        /// <returns>
        /// The initialize new cow.
        /// </returns>
        private static Cow InitializeNewCow(CowInformation cowInformation, out bool isAnimalChanged, out bool isAnimalCreated)
        {
            isAnimalChanged = false;
            isAnimalCreated = false;
            Cow cow;

            var foundCow = ServiceManager.Current.LivestockService.GetAnimalByNumber(cowInformation.Number, FIND_BY.FIND_BY_USERNUMBER) as Cow;
            if (foundCow != null)
            {
                cow = foundCow;
                cow.SetResponder(0, cowInformation.Responder);
                isAnimalChanged = true;
            }
            else
            {
                cow = new Cow { AnimalID = -1 };
                isAnimalCreated = true;
                Logger.Log("Animal not found, created: " + cowInformation.Number, LogLevel.Info);
            }

            return cow;
        }

        /// <summary>
        /// The initialize unknown existing cow.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <returns>
        /// The initialize unknown existing cow.
        /// </returns>
        private static Cow InitializeUnknownExistingCow(CowInformation cowInformation, out bool isAnimalChanged, Cow cow)
        {
            isAnimalChanged = true;
            var foundCow = ServiceManager.Current.LivestockService.GetAnimalByNumber(cowInformation.Number, FIND_BY.FIND_BY_USERNUMBER) as Cow;
            if (foundCow != null)
            {
                ServiceManager.Current.LivestockService.RemoveAnimal(cow.AnimalID);
                cow = foundCow;
                cow.SetResponder(0, cowInformation.Responder);
            }

            return cow;
        }

        /// <summary>
        /// The get groups by number.
        /// </summary>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        private static Dictionary<int, Group> GetGroupsByNumber()
        {
            return ServiceManager.Current.LivestockService.GetGroups().ToDictionary(group => @group.UserNumber);
        }

        /// <summary>
        /// The responder changed.
        /// </summary>
        /// <param name="responder1">
        /// The responder 1.
        /// </param>
        /// <param name="responder2">
        /// The responder 2.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool ResponderChanged(Responder responder1, Responder responder2)
        {
            if (responder1 == null && responder2 == null)
            {
                return false;
            }

            if (responder1 == null || responder2 == null)
            {
                return true;
            }

            return !responder1.Equals(responder2);
        }

        /// <summary>
        /// The set animal group.
        /// </summary>
        /// <param name="fetchedGroupsByNumber">
        /// The fetched groups by number.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SetAnimalGroup(Dictionary<int, Group> fetchedGroupsByNumber, CowInformation cowInformation, bool isAnimalChanged, Cow cow)
        {
            Group group;
            if (cowInformation.Group.HasValue && fetchedGroupsByNumber.ContainsKey(cowInformation.Group.Value))
            {
                group = fetchedGroupsByNumber[cowInformation.Group.Value];
            }
            else
            {
                group = this.CreateNewGroupAndLocation(cowInformation);
                fetchedGroupsByNumber.Add(group.UserNumber, group); // If not existing, then group is created and after that it also needs to be added to the user dictionary.
            }

            isAnimalChanged |= !(cow.GroupID == group.GroupID);
            cow.GroupID = group.GroupID;
            return isAnimalChanged;
        }

        /// <summary>
        /// The create new group and location.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <returns>
        /// The <see cref="Group"/>.
        /// </returns>
        private Group CreateNewGroupAndLocation(CowInformation cowInformation)
        {
            var newGroup = new Group();
            if (cowInformation.Group.HasValue)
            {
                newGroup.UserNumber = cowInformation.Group.Value;
                newGroup.Name = Convert.ToString(cowInformation.Group.Value) + " taurus";
            }

            var location = ServiceManager.Current.LocationService.GetLocationByNumber(newGroup.UserNumber);
            if (location == null)
            {
                location = this.CreateNewLocationForGroup(newGroup);
                newGroup.HomeLocationID = ServiceManager.Current.LocationService.AddLocation(location);
            }
            else
            {
                newGroup.HomeLocationID = location.LocationID;
            }

            newGroup.GroupID = ServiceManager.Current.LivestockService.AddGroup(newGroup);
            return newGroup;
        }

        /// <summary>
        /// The create new location for group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        /// <returns>
        /// The <see cref="Location"/>.
        /// </returns>
        private Location CreateNewLocationForGroup(Group @group)
        {
            return new Location
            {
                Number = group.UserNumber,
                Name = @group.Name,
                LocationType = Version < 548 ? LocationType.LACTATING : LocationType.HOME
            };
        }

        /// <summary>
        /// The update existing cow.
        /// </summary>
        /// <param name="hasFeeding">
        /// The has feeding.
        /// </param>
        /// <param name="fetchedFeedPlansByNumber">
        /// The fetched feed plans by number.
        /// </param>
        /// <param name="unknownAnimalFeedPlanId">
        /// The unknown animal feed plan id.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="isAnimalChanged">
        /// The is animal changed.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private void UpdateExistingCow(bool hasFeeding, IReadOnlyDictionary<int, com.obrovan.agri.feeding.plan.FeedPlan> fetchedFeedPlansByNumber, int unknownAnimalFeedPlanId, CowInformation cowInformation, bool isAnimalChanged, Cow cow)
        {
            if (isAnimalChanged)
            {
                try
                {
                    Logger.Log("Modifying cow: " + cowInformation.Number, LogLevel.Info);
                    ServiceManager.Current.LivestockService.ModifyAnimal(cow);
                }
                catch (Exception ex)
                {
                    Logger.Log("Error modifying animal before adding lactation." + cow.UserNumber + " " + ex.Message, LogLevel.Warning);
                }
            }

            if (cowInformation.BirthDate.HasValue)
            {
                BirthEvent lastBirthEvent = GetLastEvent<BirthEvent>(cow.AnimalID, false);

                if (lastBirthEvent == null)
                {
                    AddBirthEvent(cowInformation, cow);
                }
                else
                {
                    if (lastBirthEvent.Timestamp == null || lastBirthEvent.Timestamp.Value != cowInformation.BirthDate.Value)
                    {
                        ClearCalendarEvents(cow);
                        AddBirthEvent(cowInformation, cow);
                    }
                }
            }

            this.SetCalendarEvent<DryoffEvent>(cowInformation, cow.AnimalID, false, new DryoffEvent(cow.AnimalID, cowInformation.DryoffDate, null, null));
            this.SetCalendarEvent<HeatEvent>(cowInformation, cow.AnimalID, false, new HeatEvent(cow.AnimalID, cowInformation.HeatDate, null, null));
            this.SetCalendarEvent<InseminationEvent>(cowInformation, cow.AnimalID, false, new InseminationEvent(cow.AnimalID, cowInformation.InseminationDate, null, null, null));

            this.CalculatePregnancy(cowInformation, cow);

            RemoveEventsWithHigherCycleNumbers(cowInformation, cow);

            int? cycleNumber = GetCycleNumber(cowInformation, cow);
            this.SetCalendarEvent<CalvingEvent>(cowInformation, cow.AnimalID, false, new CalvingEvent(cow.AnimalID, cowInformation.CalvingDate, null, null, cycleNumber));

            if (hasFeeding)
            {
                SetFeedPlanId(fetchedFeedPlansByNumber, unknownAnimalFeedPlanId, cowInformation, cow);
            }
        }

        /// <summary>
        /// The calculate pregnancy.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private void CalculatePregnancy(CowInformation cowInformation, Cow cow)
        {
            if (cowInformation.PregnancyState != null && cowInformation.PregnancyCheckDate != null)
            {
                if (cowInformation.PregnancyState.Value == (int)PregnancyCheckResult.Undetermined)
                {
                    this.SetKeepOpenEvent(cowInformation, cow);
                    return;
                }

                this.SetPregnancyEvent(cowInformation, cow);
            }
        }

        /// <summary>
        /// The set pregnancy event.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private void SetPregnancyEvent(CowInformation cowInformation, Cow cow)
        {
            var pregnancyCheckResult = GetPregnancyCheckResult(cowInformation);
            var lastPregnancyCheckEvent =
                ServiceManager.Current.CalendarService.GetLastEventOfType<PregnancyCheckEvent>(
                    cow.AnimalID, true);

            var lastInseminationEvent =
                ServiceManager.Current.CalendarService.GetLastEventOfType<InseminationEvent>(
                    cow.AnimalID, true);

            if (lastPregnancyCheckEvent == null ||
                !lastPregnancyCheckEvent.PregnancyCheckResult.Equals(pregnancyCheckResult) ||
                (lastInseminationEvent != null &&
                 lastInseminationEvent.Timestamp > lastPregnancyCheckEvent.Timestamp))
            {
                this.ClearCalendarEventAfterDate<KeepOpenEvent>(cow.AnimalID, false, cowInformation.PregnancyCheckDate.Value);
                this.SetCalendarEvent<PregnancyCheckEvent>(cowInformation, cow.AnimalID, false, new PregnancyCheckEvent(cow.AnimalID, cowInformation.PregnancyCheckDate, null, null, pregnancyCheckResult));
            }
        }

        /// <summary>
        /// The set keep open event.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private void SetKeepOpenEvent(CowInformation cowInformation, Cow cow)
        {
            if (ServiceManager.Current.CalendarService.GetLastEventOfType<KeepOpenEvent>(cow.AnimalID, true) == null)
            {
                this.ClearCalendarEventAfterDate<PregnancyCheckEvent>(cow.AnimalID, false, cowInformation.PregnancyCheckDate.Value);
            }

            this.SetCalendarEvent<KeepOpenEvent>(cowInformation, cow.AnimalID, false, new KeepOpenEvent(cow.AnimalID, cowInformation.PregnancyCheckDate, null, null));
        }

        /// <summary>
        /// The get pregnancy check result.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <returns>
        /// The <see cref="PregnancyCheckResult"/>.
        /// </returns>
        private static PregnancyCheckResult GetPregnancyCheckResult(CowInformation cowInformation)
        {
            var pregnancyCheckResult = PregnancyCheckResult.Undetermined;
            if (cowInformation.PregnancyState != null)
            {
                switch (cowInformation.PregnancyState.Value)
                {
                    case (int)PregnancyCheckResult.Pregnant:
                        pregnancyCheckResult = PregnancyCheckResult.Pregnant;
                        break;

                    case (int)PregnancyCheckResult.NotPregnant:
                        pregnancyCheckResult = PregnancyCheckResult.NotPregnant;
                        break;

                    default:
                        pregnancyCheckResult = PregnancyCheckResult.Undetermined;
                        break;
                }
            }

            return pregnancyCheckResult;
        }

        /// <summary>
        /// The add birth event.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private static void AddBirthEvent(CowInformation cowInformation, Cow cow)
        {
            Logger.Log(
                "Updating Birth of cow: " + cowInformation.Number + " " + cowInformation.BirthDate,
                LogLevel.Info);
            try
            {
                if (cowInformation.BirthDate.HasValue)
                {
                    ServiceManager.Current.CalendarService.AddCalendarEvent(
                        new BirthEvent(cow.AnimalID, cowInformation.BirthDate.Value, null, null));
                }
            }
            catch (Exception ex)
            {
                Logger.LogAdis(cowInformation.AdisErrorLine);
                Logger.Log("Adding birth event: CowNo " + cowInformation.Number + ", " + ex.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// The add new cow.
        /// </summary>
        /// <param name="hasFeeding">
        /// The has feeding.
        /// </param>
        /// <param name="fetchedFeedPlansByNumber">
        /// The fetched feed plans by number.
        /// </param>
        /// <param name="unknownAnimalFeedPlanId">
        /// The unknown animal feed plan id.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private void AddNewCow(bool hasFeeding, IReadOnlyDictionary<int, com.obrovan.agri.feeding.plan.FeedPlan> fetchedFeedPlansByNumber, int unknownAnimalFeedPlanId, CowInformation cowInformation, Cow cow)
        {
            try
            {
                Logger.Log("Add new cow: " + cowInformation.Number, LogLevel.Info);
                cow.AnimalID = ServiceManager.Current.LivestockService.AddAnimal(cow);
                if (cowInformation.CalvingDate.HasValue)
                {
                    var cycleNumber = GetCycleNumber(cowInformation, cow);
                    var calvingEvent = new CalvingEvent(cow.AnimalID, cowInformation.CalvingDate.Value, null, null, cycleNumber);
                    if (cowInformation.CalvingDate.Value.Year > 2000)
                    {
                        ServiceManager.Current.CalendarService.AddCalendarEvent(calvingEvent);
                    }
                }

                if (cowInformation.BirthDate.HasValue)
                {
                    ServiceManager.Current.CalendarService.AddCalendarEvent(new BirthEvent(cow.AnimalID, cowInformation.BirthDate.Value, null, null));
                }

                if (cowInformation.DryoffDate.HasValue && cowInformation.DryoffDate.Value.Year > 2000)
                {
                    ServiceManager.Current.CalendarService.AddCalendarEvent(new DryoffEvent(cow.AnimalID, cowInformation.DryoffDate, null, null));
                }

                if (cowInformation.HeatDate.HasValue && cowInformation.HeatDate.Value.Year > 2000)
                {
                    ServiceManager.Current.CalendarService.AddCalendarEvent(new HeatEvent(cow.AnimalID, cowInformation.HeatDate, null, null));
                }

                if (cowInformation.InseminationDate.HasValue && cowInformation.InseminationDate.Value.Year > 2000)
                {
                    ServiceManager.Current.CalendarService.AddCalendarEvent(new InseminationEvent(cow.AnimalID, cowInformation.InseminationDate, null, null, null));
                }

                if (cowInformation.PregnancyState.HasValue && cowInformation.PregnancyCheckDate.HasValue && cowInformation.PregnancyCheckDate.Value.Year > 2000)
                {
                    if (cowInformation.PregnancyState.Value == (int)PregnancyCheckResult.Undetermined)
                    {
                        ServiceManager.Current.CalendarService.AddCalendarEvent(
                            new KeepOpenEvent(cow.AnimalID, cowInformation.PregnancyCheckDate, null, null));
                    }
                    else
                    {
                        var pregnancyCheckResult = GetPregnancyCheckResult(cowInformation);

                        ServiceManager.Current.CalendarService.AddCalendarEvent(
                            new PregnancyCheckEvent(
                                cow.AnimalID, cowInformation.PregnancyCheckDate, null, null, pregnancyCheckResult));
                    }
                }

                if (hasFeeding)
                {
                    SetFeedPlanId(fetchedFeedPlansByNumber, unknownAnimalFeedPlanId, cowInformation, cow);
                }
            }
            catch (Exception ex)
            {
                Logger.LogAdis(cowInformation.AdisErrorLine);
                Logger.Log("Error creating animal " + cow.UserNumber + " " + cow.GetResponder(0)?.Value + " " + ex.Message, LogLevel.Warning);
            }
        }

        /// <summary>
        /// The remove cows not in file.
        /// </summary>
        /// <param name="animals">
        /// The animals.
        /// </param>
        public void RemoveCowsNotInFile(Dictionary<int, Cow> animals)
        {
            foreach (KeyValuePair<int, Cow> animal in animals)
            {
                try
                {
                    Logger.Log("Removing Cow because the cow was not in the file: " + animal.Value.UserNumber, LogLevel.Warning);
                    ServiceManager.Current.LivestockService.RemoveAnimal(animal.Value.AnimalID);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The clear calendar events.
        /// </summary>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private static void ClearCalendarEvents(Cow cow)
        {
            var calendarEvents = ServiceManager.Current.CalendarService.GetCalendarEvents(cow.AnimalID, false);
            foreach (CalendarEvent calendarEvent in calendarEvents)
            {
                ServiceManager.Current.CalendarService.RemoveCalendarEvent(calendarEvent.Id);
            }
        }

        /// <summary>
        /// The remove events with higher cycle numbers.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private static void RemoveEventsWithHigherCycleNumbers(CowInformation cowInformation, Cow cow)
        {
            if (!cowInformation.Lactation.HasValue)
            {
                return;
            }

            var lastEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID, true);
            while (lastEvent != null && lastEvent.CycleNumber != null)
            {
                if (lastEvent.CycleNumber.Value > cowInformation.Lactation.Value)
                {
                    ServiceManager.Current.CalendarService.RemoveCalendarEvent(lastEvent.Id);
                    lastEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID, true);
                    continue;
                }

                if (lastEvent.CycleNumber.Value == cowInformation.Lactation.Value)
                {
                    if (cowInformation.CalvingDate != null && cowInformation.CalvingDate.Value.Date != lastEvent.Timestamp.Value.Date)
                    {
                        ServiceManager.Current.CalendarService.RemoveCalendarEvent(lastEvent.Id);
                        return;
                    }
                }

                break;
            }
        }

        /// <summary>
        /// The set calendar event.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="animalId">
        /// The animal id.
        /// </param>
        /// <param name="currentCycle">
        /// The current cycle.
        /// </param>
        /// <param name="eventToAdd">
        /// The event to add.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        public void SetCalendarEvent<T>(CowInformation cowInformation, int animalId, bool currentCycle, CalendarEvent eventToAdd) where T : CalendarEvent
        {
            try
            {
                if (eventToAdd.Timestamp == null)
                {
                    return;
                }

                if (eventToAdd.Timestamp.Value.Year <= 2000)
                {
                    return;
                }

                this.ClearCalendarEventAfterDate<T>(animalId, currentCycle, eventToAdd.Timestamp.Value);

                var lastEvent = GetLastEvent<T>(animalId, currentCycle);

                if (lastEvent == null || lastEvent.Timestamp == null)
                {
                    Logger.Log("Add calendar of cow: " + cowInformation.Number + " " + eventToAdd.Timestamp + " " + eventToAdd.GetType().Name, LogLevel.Info);
                    ServiceManager.Current.CalendarService.AddCalendarEvent(eventToAdd);
                    return;
                }

                if (lastEvent.Timestamp.Value.Date != eventToAdd.Timestamp.Value.Date)
                {
                    Logger.Log("Add calendar of cow: " + cowInformation.Number + " " + eventToAdd.Timestamp + " " + eventToAdd.GetType().Name, LogLevel.Info);
                    ServiceManager.Current.CalendarService.AddCalendarEvent(eventToAdd);
                    return;
                }

                if (eventToAdd is PregnancyCheckEvent)
                {
                    var lastPregnancyEvent = lastEvent as PregnancyCheckEvent;
                    var newPregnancyEvent = eventToAdd as PregnancyCheckEvent;
                    if (lastPregnancyEvent.PregnancyCheckResult != newPregnancyEvent.PregnancyCheckResult)
                    {
                        Logger.Log("Updating calendar of cow: " + cowInformation.Number + " " + eventToAdd.Timestamp + " " + eventToAdd.GetType().Name, LogLevel.Info);
                        lastPregnancyEvent.PregnancyCheckResult = newPregnancyEvent.PregnancyCheckResult;
                        ServiceManager.Current.CalendarService.ModifyCalendarEvent(
                            lastPregnancyEvent);
                    }
                }
                else if (eventToAdd is CalvingEvent)
                {
                    var lastCalvingEvent = lastEvent as CalvingEvent;
                    var newCalvingEvent = eventToAdd as CalvingEvent;
                    if (newCalvingEvent.CycleNumber != null)
                    {
                        if (lastCalvingEvent.CycleNumber == null ||
                            lastCalvingEvent.CycleNumber.Value < newCalvingEvent.CycleNumber.Value)
                        {
                            Logger.Log("Updating calendar of cow: " + cowInformation.Number + " " + eventToAdd.Timestamp + " " + eventToAdd.GetType().Name, LogLevel.Info);
                            lastCalvingEvent.CycleNumber = newCalvingEvent.CycleNumber;
                            ServiceManager.Current.CalendarService.ModifyCalendarEvent(
                                lastCalvingEvent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogAdis(cowInformation.AdisErrorLine);
                Logger.Log("Setting calendar event: CowNo " + cowInformation.Number + ", " + ex.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// The clear calendar event after date.
        /// </summary>
        /// <param name="animalId">
        /// The animal id.
        /// </param>
        /// <param name="currentCycle">
        /// The current cycle.
        /// </param>
        /// <param name="givenEventDate">
        /// The given event date.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        private void ClearCalendarEventAfterDate<T>(int animalId, bool currentCycle, DateTime givenEventDate) where T : CalendarEvent
        {
            while (true)
            {
                var lastKeepOpenEvent = GetLastEvent<T>(animalId, currentCycle);

                if (lastKeepOpenEvent == null || lastKeepOpenEvent.Timestamp == null)
                {
                    break;
                }

                var keepOpenEventDate = lastKeepOpenEvent.Timestamp.Value;
                if (keepOpenEventDate.Date <= givenEventDate.Date)
                {
                    break;
                }
                
                ServiceManager.Current.CalendarService.RemoveCalendarEvent(lastKeepOpenEvent.Id);
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        private static int Version
        {
            get
            {
                return ServiceManager.Current.DWebChannel.Version;
            }
        }

        /// <summary>
        /// The get cycle number.
        /// </summary>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int? GetCycleNumber(CowInformation cowInformation, Animal cow)
        {
            int? newCycleNo = null;
            if (cowInformation.Lactation != null)
            {
                newCycleNo = cowInformation.Lactation.Value;
            }
            else if (cowInformation.CalvingDate != null)
            {
                newCycleNo = this.GetNewCycleNo(cowInformation.CalvingDate.Value, cow);
            }

            if (newCycleNo != null)
            {
                newCycleNo = Math.Max(1, newCycleNo.Value);
            }

            return newCycleNo;
        }

        /// <summary>
        /// The get new cycle no.
        /// </summary>
        /// <param name="calvingDate">
        /// The calving date.
        /// </param>
        /// <param name="animal">
        /// The animal.
        /// </param>
        /// <returns>
        /// The <see cref="int?"/>.
        /// </returns>
        private int? GetNewCycleNo(DateTime calvingDate, Animal animal)
        {
            int? newCycleNo = null;

            var tsDiff = DateTime.Now - calvingDate;
            if (tsDiff.Days < 5)
            {
                var lastCycle = ServiceManager.Current.CalendarService.GetCycleNumber(animal.AnimalID);
                newCycleNo = lastCycle + 1;
            }

            return newCycleNo;
        }

        /// <summary>
        /// The get last event.
        /// </summary>
        /// <param name="animalId">
        /// The animal id.
        /// </param>
        /// <param name="currentCycle">
        /// The current cycle.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        /// The get last event.
        /// </returns>
        private static T GetLastEvent<T>(int animalId, bool currentCycle) where T : CalendarEvent
        {
            return ServiceManager.Current.CalendarService.GetLastEventOfType<T>(animalId, currentCycle);
        }

        /// <summary>
        /// The set feed plan id.
        /// </summary>
        /// <param name="feedPlansByNumber">
        /// The feed plans by number.
        /// </param>
        /// <param name="unknownAnimalFeedPlanId">
        /// The unknown animal id.
        /// </param>
        /// <param name="cowInformation">
        /// The cow information.
        /// </param>
        /// <param name="cow">
        /// The cow.
        /// </param>
        private static void SetFeedPlanId(IReadOnlyDictionary<int, com.obrovan.agri.feeding.plan.FeedPlan> feedPlansByNumber, int unknownAnimalFeedPlanId, CowInformation cowInformation, Animal cow)
        {
            if (cowInformation.Group.HasValue)
            {
                var group = cowInformation.Group.Value;
                if (group <= 0 || group > 99)
                {
                    return;
                }

                var feedPlanId = feedPlansByNumber.ContainsKey(group) ? feedPlansByNumber[group].Id : unknownAnimalFeedPlanId;
                
                ServiceManager.Current.FeedPlanService.SetFeedPlanIDForAnimal(cow.AnimalID, feedPlanId);
                return;
            }

            if (ServiceManager.Current.FeedPlanService.GetFeedPlanIDForAnimal(cow.AnimalID) == -1)
            {
                ServiceManager.Current.FeedPlanService.SetFeedPlanIDForAnimal(cow.AnimalID, unknownAnimalFeedPlanId);
            }
        }

        /// <summary>
        /// The build cow list.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<Cow> BuildCowList()
        {
            var result = new List<Cow>();
            var groups = ServiceManager.Current.LivestockService.GetGroups();
            foreach (var group in groups)
            {
                var animals = ServiceManager.Current.LivestockService.GetAnimals(@group.GroupID, null);

                foreach (var animal in animals)
                {
                    var responder = animal.GetResponder(0);
                    if (responder != null && responder.IsValid)
                    {
                        if (animal.UserNumber > 0)
                        {
                            if (animal is Cow)
                            {
                                result.Add(animal as Cow);
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
