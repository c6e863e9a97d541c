/*
 * Synchronises cow records in a livestock service with a list of parsed cow records, and clears
 * out unknown or unlisted animals. ReadCowInformation drives the flow: for each valid record it
 * finds or creates a cow, applies numbers, responders and group in memory, then adds a new animal
 * or modifies the existing one. It then reconciles that cow's calendar events (birth, dry-off,
 * heat, insemination, pregnancy, keep-open, calving) and its feed plan. One group dictionary is
 * built per run and shared by every record, so groups created for one record are reused by later
 * records. Many steps catch and log exceptions, so one bad record does not stop the rest of the
 * run.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.routing;
using com.obrovan.dweb.interfacing;
using TaurusLibrary.Domain;
using System.Linq;

namespace TaurusLibrary
{
    /// <summary>
    /// Works only through the injected service manager. The unknown-animal feed plan and group ids
    /// are looked up once, at construction, and reused for every record.
    /// </summary>
    public class CowInfoProcessor
    {
        private readonly IServiceManager _serviceManager;
        private readonly ILicenseManager _licenseManager;
        private readonly ITaurusState _currentState;
        /// <summary>
        /// Stays -1 when the feeding license is absent, because the constructor then skips the
        /// lookup.
        /// </summary>
        private readonly int _unknownAnimalFeedPlanId = -1;
        /// <summary>
        /// Stays -1 if the livestock service raises ConnectionException while the constructor looks
        /// up the id.
        /// </summary>
        private readonly int _unknownAnimalGroupId = -1;

        public CowInfoProcessor(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState state)
        {
            _serviceManager = serviceManager;
            _licenseManager = licenseManager;
            _currentState = state;

            // Any exception from the feed plan lookup is not caught here, so it escapes the
            // constructor.
            if (licenseManager.HasFeeding)
            {
                _unknownAnimalFeedPlanId = serviceManager.FeedPlanService.GetUnknownAnimalsFeedPlanId();
            }
            try
            {
                _unknownAnimalGroupId = serviceManager.LivestockService.GetUnknownAnimalsGroupID();
            }
            catch (ConnectionException)
            {
                Logger.Warn("Could not get unknown animal group id, using default value -1");
            }
        }

        /// <summary>
        /// Walks every group and fetches its animals, so one service call is made per group plus
        /// one for the group list.
        /// </summary>
        public List<Cow> BuildCowList()
        {
            List<Cow> cows = new List<Cow>();
            List<Group> groups = _serviceManager.LivestockService.GetGroups();

            foreach (Group group in groups)
            {
                List<Animal> animals = _serviceManager.LivestockService.GetAnimals(group.GroupID, null);
                foreach (Animal animal in animals)
                {
                    var responder = animal.GetResponder(0);
                    // Keeps only cows whose responder in slot 0 exists and is valid and whose user
                    // number is positive; an animal with user number 0 or a negative number is
                    // left out.
                    if (responder != null && responder.IsValid && animal.UserNumber > 0 && animal is Cow)
                    {
                        cows.Add((Cow)animal);
                    }
                }
            }

            return cows;
        }

        /// <summary>
        /// Removes every cow in the dictionary, ignoring the keys. Each removal is attempted and
        /// logged on its own, so one failure does not stop the others.
        /// </summary>
        public void RemoveCowsNotInFile(Dictionary<int, Cow> cows)
        {
            foreach (var pair in cows)
            {
                try
                {
                    _serviceManager.LivestockService.RemoveAnimal(pair.Value.AnimalID);
                    Logger.Info("Removed cow {0} because it was not in the file", pair.Value.UserNumber);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Could not remove cow {0}, which is not in the file", pair.Value.UserNumber);
                }
            }
        }

        /// <summary>
        /// Unlike RemoveCowsNotInFile, a failing removal here is not caught, so it ends the loop
        /// and reaches the caller.
        /// </summary>
        public void RemoveInvalidCows()
        {
            var unknownAnimals = _serviceManager.LivestockService.GetUnknownAnimals();
            foreach (Animal animal in unknownAnimals)
            {
                _serviceManager.LivestockService.RemoveAnimal(animal.AnimalID);
                Logger.Info("Removed cow {0} because it was invalid", animal.AnimalID);
            }
        }

        /// <summary>
        /// The group dictionary is keyed by group user number, not GroupID. ToDictionary throws if
        /// two groups share a user number.
        /// </summary>
        public void ReadCowInformation(List<CowInformation> infos)
        {
            Dictionary<int, Group> groupsByNumber = _serviceManager.LivestockService.GetGroups()
                .ToDictionary(group => group.UserNumber);

            _currentState.SetState(State.ReadCow);
            // Progress counts every record, including invalid ones that are skipped, so the
            // counter still reaches infos.Count.
            _currentState.InitializeProcessCounter(infos.Count);

            int count = 0;
            foreach (var info in infos)
            {
                _currentState.SetProgress(++count);
                if (!info.IsValid)
                {
                    Logger.Error(info.AdisErrorLine);
                    Logger.Error("Invalid cow info: {0}", info);
                    continue;
                }

                Logger.Info("Processing cow info: {0}", info);
                var cow = GetCow(info, out var cowCreated, out var cowChanged);
                // The non-short-circuit |= runs every setter even after an earlier one has
                // reported a change, and the flag ends up true if any of them changed the cow.
                cowChanged |= SetNumbers(cow, info);
                cowChanged |= SetResponders(cow, info);
                cowChanged |= SetGroup(cow, info, groupsByNumber);
                // A newly created cow is added, so the changed flag is not used on this path; an
                // existing cow is only written back when something changed.
                if (cowCreated)
                {
                    AddNewCow(cow, info);
                }
                else
                {
                    UpdateExistingCow(cow, info, cowChanged);
                }
            }
        }

        /// <summary>
        /// Lookup order is responder first, then user number. A record without a responder always
        /// goes through the user-number path. A cow found by responder with a user number of zero
        /// or more is returned as is, with both flags false.
        /// </summary>
        private Cow GetCow(CowInformation info, out bool isCowCreated, out bool isCowChanged)
        {
            Cow cow = null;
            isCowCreated = false;
            isCowChanged = false;
            if(info.Responder != null)
            {
                // The as cast turns a non-cow animal found by this responder into null, so that
                // case is handled like no match.
                cow = _serviceManager.LivestockService.GetAnimalByResponder(info.Responder) as Cow;
            }            
            
            if (cow == null)
            {
                cow = InitializeNewCow(info, out isCowCreated, out isCowChanged);
            }
            else if (cow.UserNumber < 0)
            {
                cow = InitializeUnknownExistingCow(cow, info, out isCowChanged);
            }
            return cow;
        }

        /// <summary>
        /// Reuses the animal that already holds the record's user number and gives it the record's
        /// responder in slot 0, even when that responder is null. Otherwise it makes a new Cow with
        /// AnimalID -1, which AddNewCow later replaces with the id the service returns.
        /// </summary>
        private Cow InitializeNewCow(CowInformation info, out bool isCowCreated, out bool isCowChanged)
        {
            isCowChanged = false;
            isCowCreated = false;
            Cow cow;

            var existingAnimalByNumber = _serviceManager.LivestockService.GetAnimalByNumber(info.UserNumber) as Cow;

            if (existingAnimalByNumber != null)
            {
                cow = existingAnimalByNumber;
                cow.SetResponder(0, info.Responder);
                isCowChanged = true;
            }
            else
            {
                cow = new Cow();
                cow.AnimalID = -1;
                isCowCreated = true;
                Logger.Info("Animal not found, created: {0}", info.UserNumber);
            }

            return cow;
        }

        /// <summary>
        /// Handles a cow found by responder that has a negative user number. If another cow already
        /// holds the record's user number, the responder-matched animal is deleted and the numbered
        /// cow takes over the responder. Otherwise the responder-matched cow is kept and SetNumbers
        /// gives it the number. The changed flag is always true.
        /// </summary>
        private Cow InitializeUnknownExistingCow(Cow cow, CowInformation info, out bool isCowChanged)
        {
            isCowChanged = true;
            Cow existingAnimalByNumber = _serviceManager.LivestockService.GetAnimalByNumber(info.UserNumber) as Cow;

            if (existingAnimalByNumber != null) 
            {
                // Removal happens before ModifyAnimal later writes the responder to the surviving
                // cow.
                _serviceManager.LivestockService.RemoveAnimal(cow.AnimalID);
                cow = existingAnimalByNumber;
                cow.SetResponder(0, info.Responder);
            }
            return cow;
        }

        private static bool SetNumbers(Cow cow, CowInformation info)
        {
            bool changed = false;
            if (cow.UserNumber != info.UserNumber)
            {
                changed = true;
                cow.UserNumber = info.UserNumber;
            }

            // A null life number in the record never clears an existing one; only a supplied,
            // different value replaces it.
            if (info.LifeNumber != null && cow.LifeNumber != info.LifeNumber)
            {
                changed = true;
                cow.LifeNumber = info.LifeNumber;
            }
            
            return changed;
        }

        /// <summary>
        /// A record without a primary responder leaves both responder slots untouched and reports
        /// no change.
        /// </summary>
        private bool SetResponders(Cow cow, CowInformation info)
        {
            if (info.Responder == null)
            {
                return false;
            }

            bool changed = false;
            if (ResponderChanged(cow.GetResponder(0), info.Responder))
            {
                changed = true;
                cow.SetResponder(0, info.Responder);
            }
            // When the service supports fewer than two responders, slot 1 is cleared and a change
            // is reported on every call, even if slot 1 was already empty.
            if (_serviceManager.LivestockService.MaxResponders < 2)
            {
                changed = true;
                cow.SetResponder(1, null);
            }
            else if (info.Responder2 != null && ResponderChanged(cow.GetResponder(1), info.Responder2))
            {
                changed = true;
                // A second responder with value "0" clears slot 1. For example, "0" against an
                // empty slot counts as changed (null vs non-null) and stores null.
                cow.SetResponder(1, info.Responder2?.Value == "0" ? null : info.Responder2);
            }

            return changed;
        }

        /// <summary>
        /// Null-aware comparison: two nulls are equal, one null differs, otherwise Responder.Equals
        /// decides.
        /// </summary>
        private static bool ResponderChanged(Responder a, Responder b)
        {
            if (a == null && b == null)
            {
                return false;
            }

            if (a == null || b == null)
            {
                return true;
            }

            return !a.Equals(b);
        }

        private bool SetGroup(Cow cow, CowInformation info, IDictionary<int, Group> groupsByNumber)
        {
            bool changed = false;
            // Only group numbers 1 to 9999 are applied; a missing or out-of-range number leaves
            // the cow's group as it is.
            if (info.Group != null && info.Group > 0 && info.Group <= 9999)
            {
                changed = SetAnimalGroup(cow, info, groupsByNumber);
            }

            // Any cow still on GroupID -1 after this goes to the unknown-animals group. For
            // example, group 12000 on a cow with GroupID -1 logs "Invalid group number 12000". If
            // that id lookup failed, -1 is written back, yet a change is still reported.
            if (cow.GroupID == -1)
            {
                changed = true;
                cow.GroupID = _unknownAnimalGroupId;
                if (info.Group != null)
                {
                    Logger.Warn("Invalid group number {0}", info.Group.Value);
                }
            }

            return changed;
        }

        /// <summary>
        /// Returns true only when the GroupID actually changes.
        /// </summary>
        private bool SetAnimalGroup(Cow cow, CowInformation info, IDictionary<int, Group> groupsByNumber)
        {
            Group group;
            if (info.Group != null && groupsByNumber.ContainsKey(info.Group.Value))
            {
                group = groupsByNumber[info.Group.Value];
            }
            else
            {
                group = CreateNewGroupAndLocation(info);
                // The new group is stored in the shared dictionary, so later records with the same
                // number reuse it instead of creating a duplicate.
                groupsByNumber.Add(group.UserNumber, group);
            }

            bool sameGroup = cow.GroupID == group.GroupID;
            cow.GroupID = group.GroupID;
            return !sameGroup;
        }

        /// <summary>
        /// The location is resolved first because the group needs its HomeLocationID before
        /// AddGroup. Group 7, for example, is named "7 taurus" and gets location number 7.
        /// </summary>
        private Group CreateNewGroupAndLocation(CowInformation info)
        {
            Group group = new Group();
            if (info.Group != null)
            {
                group.UserNumber = info.Group.Value;
                group.Name = Convert.ToString(info.Group.Value) + " taurus";
            }

            // The location is looked up by the group's number. If info.Group were null the group
            // number would keep its default value.
            Location homeLocation = _serviceManager.LocationService.GetLocationByNumber(group.UserNumber);
            if (homeLocation == null)
            {
                homeLocation = CreateNewLocationForGroup(group);
                // AddLocation returns the new location id, which is stored directly as the home
                // location.
                group.HomeLocationID = _serviceManager.LocationService.AddLocation(homeLocation);
            }
            else
            {
                group.HomeLocationID = homeLocation.LocationID;
            }
            group.GroupID = _serviceManager.LivestockService.AddGroup(group);
            return group;
        }

        private Location CreateNewLocationForGroup(Group group)
        {
            return new Location
            {
                Name = group.Name,
                Number = group.UserNumber,
                LocationType = _serviceManager.DWebChannel.Version < 548 ? LocationType.OTHER : LocationType.ANIMAL_HOUSING
            };
        }

        /// <summary>
        /// The animal must be added first, because every calendar event and the feed plan need the
        /// AnimalID the service returns. Any exception is logged with the record's error line, and
        /// events after the failing step are not added.
        /// </summary>
        private void AddNewCow(Cow cow, CowInformation info)
        {
            try
            {
                Logger.Info("Adding new cow: {0}", info.UserNumber);
                cow.AnimalID = _serviceManager.LivestockService.AddAnimal(cow);

                if (info.CalvingDate != null)
                {
                    // The cycle number is computed even when the event is later skipped for an
                    // early date.
                    var cycle = GetCycleNumber(cow, info); 
                    var calvingEvent = new CalvingEvent(cow.AnimalID, info.CalvingDate, null, null, cycle);
                    // Calving, dry-off, heat and insemination dates in year 2000 or earlier are
                    // ignored. The birth date has no such limit.
                    if (info.CalvingDate.Value.Year > 2000)
                    { 
                        AddCalendarEventWithDefaultHour(calvingEvent);
                    }
                }

                if (info.BirthDate != null)
                {
                    var birthEvent = new BirthEvent(cow.AnimalID, info.BirthDate, null, null);
                    AddCalendarEventWithDefaultHour(birthEvent);
                }


                if (info.DryOffDate != null && info.DryOffDate.GetValueOrDefault().Year > 2000)
                {
                    var dryoffEvent = new DryoffEvent(cow.AnimalID, info.DryOffDate, null, null);
                    AddCalendarEventWithDefaultHour(dryoffEvent);
                }

                if (info.HeatDate != null && info.HeatDate.GetValueOrDefault().Year > 2000)
                {
                    var heatEvent = new HeatEvent(cow.AnimalID, info.HeatDate, null, null);
                    AddCalendarEventWithDefaultHour(heatEvent);
                }

                if (info.InseminationDate != null && info.InseminationDate.GetValueOrDefault().Year > 2000)
                {
                    var inseminationEvent = new InseminationEvent(cow.AnimalID, info.InseminationDate, null, null, null);
                    AddCalendarEventWithDefaultHour(inseminationEvent);
                }

                if (info.PregnancyState != null && info.PregnancyCheckDate != null)
                {
                    // Pregnancy state 4 is recorded as a keep-open event on the check date instead
                    // of a pregnancy check. Every other state is mapped by
                    // GetPregnancyCheckResult.
                    if (info.PregnancyState == 4)
                    {
                        var keepOpenEvent = new KeepOpenEvent(cow.AnimalID, info.PregnancyCheckDate, null, null);
                        AddCalendarEventWithDefaultHour(keepOpenEvent);
                    }
                    else
                    {
                        PregnancyCheckResult checkResult = GetPregnancyCheckResult(info);
                        var pregnancyEvent = new PregnancyCheckEvent(cow.AnimalID, info.PregnancyCheckDate, null, null, checkResult);
                        AddCalendarEventWithDefaultHour(pregnancyEvent);
                    }
                }

                // A separate keep-open date adds its own event, so a record with state 4 and a
                // keep-open date can produce two keep-open events.
                if (info.KeepOpenDate != null)
                {
                    var keepOpenEvent = new KeepOpenEvent(cow.AnimalID, info.KeepOpenDate, null, null);
                    AddCalendarEventWithDefaultHour(keepOpenEvent);
                }

                if (_licenseManager.HasFeeding)
                {
                    SetFeedPlanId(cow, info);
                }
            }
            catch (Exception e)
            {
                Logger.Error(info.AdisErrorLine);
                Logger.Error(e, "Error adding new cow {0} with responder {1}", cow.UserNumber, cow.GetResponder(0));
            }
        }

        /// <summary>
        /// Writes the cow back only when something changed, then always reconciles the calendar.
        /// Steps after the guarded block are not wrapped in a try, so an error from some calendar
        /// calls reaches ReadCowInformation and ends the run.
        /// </summary>
        private void UpdateExistingCow(Cow cow, CowInformation info, bool isCowChanged)
        {
            if (isCowChanged)
            {
                try
                {
                    var responder = cow.GetResponder(0); 
                    // Another animal that still holds the same responder under a different user
                    // number is deleted first, so that the modified cow keeps the responder alone.
                    var existingAnimal = _serviceManager.LivestockService.GetAnimalByResponder(responder);
                    if (existingAnimal != null && existingAnimal.UserNumber != cow.UserNumber)
                    {
                        Logger.Info("Removing existing cow {0} with duplicate responder {1}", existingAnimal.UserNumber, responder.Value);
                        _serviceManager.LivestockService.RemoveAnimal(existingAnimal.AnimalID);
                    }
                    _serviceManager.LivestockService.ModifyAnimal(cow);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error modifying cow {0} with id {1} before adding lactation", cow.UserNumber, cow.AnimalID);
                }
                
            }     
                        
            if (info.BirthDate != null)
            {
                var birthEvent = _serviceManager.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID, false);
                if (birthEvent != null)
                {
                    var timestampWithoutTime = info.BirthDate.Value.Date;
                    var birthDate = birthEvent.Timestamp?.Date;
                    // A birth date that differs only in time of day is treated as unchanged,
                    // because only the Date parts are compared.
                    if (timestampWithoutTime != birthDate)
                    {
                        // A changed birth date wipes the cow's calendar events returned by
                        // GetCalendarEvents (flag false) before adding the new birth. The
                        // following steps then rebuild the other events from the record.
                        ClearCalendarEvents(cow);
                        AddBirthEvent(cow, info);
                    }
                }
                else
                {
                    AddBirthEvent(cow, info);
                }
            }

            // A missing or early dry-off date removes every dry-off event with a timestamp,
            // because DateTime.MinValue lies before them all.
            if (info.DryOffDate == null || info.DryOffDate.GetValueOrDefault().Year <= 2000)
            {
                ClearCalendarEventAfterDate<DryoffEvent>(cow.AnimalID, true, DateTime.MinValue);
            }
            else
            {
                DryoffEvent dryoffEvent = new DryoffEvent(cow.AnimalID, info.DryOffDate, null, null);
                SetCalendarEvent<DryoffEvent>(info, cow.AnimalID, false, dryoffEvent);
            }

            // A null or early heat or insemination date reaches SetCalendarEvent, which then does
            // nothing, so existing events of those types are kept.
            var heatEvent = new HeatEvent(cow.AnimalID, info.HeatDate, null, null);
            SetCalendarEvent<HeatEvent>(info, cow.AnimalID, false, heatEvent);

            var inseminationEvent = new InseminationEvent(cow.AnimalID, info.InseminationDate, null, null, null);
            SetCalendarEvent<InseminationEvent>(info, cow.AnimalID, false, inseminationEvent);

            CalculatePregnancy(cow, info);

            // Stale calving events with higher cycles are removed before the calving event is set,
            // so that SetCalendarEvent compares against the right last calving.
            RemoveEventsWithHigherCycleNumbers(cow, info);

            var cycleNumber = GetCycleNumber(cow, info);
            var calvingEvent = new CalvingEvent(cow.AnimalID, info.CalvingDate, null, null, cycleNumber);
            SetCalendarEvent<CalvingEvent>(info, cow.AnimalID, false, calvingEvent);            

            if (_licenseManager.HasFeeding)
            {
                SetFeedPlanId(cow, info);
            }
        }

        /// <summary>
        /// An explicit lactation number wins. Otherwise a cycle is derived from the calving date,
        /// and null means no cycle number.
        /// </summary>
        private int? GetCycleNumber(Cow cow, CowInformation info)
        {
            if (info.Lactation != null)
            {
                return info.Lactation.Value;                
            }
            else if (info.CalvingDate != null)
            {
                return GetNewCycleNo(cow, info.CalvingDate.Value);                
            }
            return null;
        }
        
        private int? GetNewCycleNo(Cow cow, DateTime calvingDate)
        {
            // TimeSpan.Days truncates. A calving 4 days 23 hours ago gives 4 and still increments,
            // 5 days or more gives null, and a future date gives a negative value and increments.
            var timeSpan = DateTime.Now - calvingDate;
            if (timeSpan.Days >= 5) //if calving date more than 5 days ago, don't increase.
            {
                return null;
            }
            // For example, a stored cycle of 3 and a calving 2 days ago give cycle 4.
            return _serviceManager.CalendarService.GetCycleNumber(cow.AnimalID) + 1;
        }

        private void SetFeedPlanId(Cow cow, CowInformation info)
        {
            // Without a plan in the record, a cow only gets the unknown-animals plan if it has
            // none yet (-1), so an existing assignment is never overwritten.
            if (info.FeedPlanId == null)
            {
                if (_serviceManager.FeedPlanService.GetFeedPlanIDForAnimal(cow.AnimalID) == -1)
                {
                    _serviceManager.FeedPlanService.SetFeedPlanIDForAnimal(cow.AnimalID, _unknownAnimalFeedPlanId);
                }
            }
            else
            {
                _serviceManager.FeedPlanService.SetFeedPlanIDForAnimal(cow.AnimalID, info.FeedPlanId.Value);
            }
        }

        private void ClearCalendarEvents(Cow cow)
        {
            List<CalendarEvent> calendarEvents = _serviceManager.CalendarService.GetCalendarEvents(cow.AnimalID, false);
            foreach (var calendarEvent in calendarEvents)
            {
                _serviceManager.CalendarService.RemoveCalendarEvent(calendarEvent.Id);
            }
        }

        /// <summary>
        /// Each failure is caught and logged here, so a bad birth date does not stop the later
        /// calendar steps.
        /// </summary>
        private void AddBirthEvent(Cow cow, CowInformation info)
        {
            if (info.BirthDate == null)
            {
                return;
            }

            try
            {
                Logger.Info("Updating birth of cow {0} to {1}", info.UserNumber, info.BirthDate);
                BirthEvent birthEvent = new BirthEvent(cow.AnimalID, info.BirthDate.Value, null, null);
                AddCalendarEventWithDefaultHour(birthEvent);
            }
            catch (Exception e)
            {
                Logger.Error(info.AdisErrorLine);
                Logger.Error(e, "Invalid birth event of cow {0}", info.UserNumber);
            }
        }


        /// <summary>
        /// Decides which pregnancy-related events survive. A check with state 4 or a keep-open date
        /// produces keep-open events. Other checks become pregnancy checks. With neither date,
        /// checks and keep-opens after the calving date are cleared. When no keep-open applies,
        /// every keep-open event (flag false) is removed.
        /// </summary>
        private void CalculatePregnancy(Cow cow, CowInformation info)
        {
            bool pregnancyDateAvailable = false;
            bool keepOpen = false;
            if (info.PregnancyCheckDate != null)
            {
                if (info.PregnancyState != null && info.PregnancyState == 4)
                {
                    SetKeepOpenEvent(cow, info, info.PregnancyCheckDate.Value);
                    keepOpen = true;
                }
                else
                {
                    SetPregnancyEvent(cow, info);
                }

                pregnancyDateAvailable = true;
            }

            if (info.KeepOpenDate != null)
            {
                SetKeepOpenEvent(cow, info, info.KeepOpenDate.Value);
                pregnancyDateAvailable = true;
                keepOpen = true;
            }

            if (!pregnancyDateAvailable)
            {
                if (info.CalvingDate != null)
                {
                    ClearCalendarEventAfterDate<PregnancyCheckEvent>(cow.AnimalID, true, info.CalvingDate.Value);
                    ClearCalendarEventAfterDate<KeepOpenEvent>(cow.AnimalID, true, info.CalvingDate.Value);
                }
            }

            if (!keepOpen)
            {
                ClearCalendarEventAfterDate<KeepOpenEvent>(cow.AnimalID, false, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Pregnancy checks after the keep-open date are cleared only when no keep-open event
        /// exists yet (flag true).
        /// </summary>
        private void SetKeepOpenEvent(Cow cow, CowInformation info, DateTime keepOpenDate)
        {
            if (_serviceManager.CalendarService.GetLastEventOfType<KeepOpenEvent>(cow.AnimalID, true) == null)
            {
                ClearCalendarEventAfterDate<PregnancyCheckEvent>(cow.AnimalID, false, keepOpenDate);
            }

            var keepOpenEvent = new KeepOpenEvent(cow.AnimalID, keepOpenDate, null, null);
            SetCalendarEvent<KeepOpenEvent>(info, cow.AnimalID, false, keepOpenEvent);
        }

        private void SetPregnancyEvent(Cow cow, CowInformation info)
        {
            if (info.PregnancyCheckDate == null)
            {
                return;
            }
            
            PregnancyCheckResult checkResult = GetPregnancyCheckResult(info);

            var lastPregnancyCheckEvent =
                _serviceManager.CalendarService
                    .GetLastEventOfType<PregnancyCheckEvent>(cow.AnimalID, true);
            var lastInsemination = _serviceManager.CalendarService
                .GetLastEventOfType<InseminationEvent>(cow.AnimalID, true);
            // Skips the update when the last check already has the same result and the exact same
            // timestamp, and no insemination comes after it. A later insemination forces the check
            // to be rewritten.
            if(lastPregnancyCheckEvent != null 
                && lastPregnancyCheckEvent.PregnancyCheckResult == checkResult
                && lastPregnancyCheckEvent.Timestamp == info.PregnancyCheckDate
                && (lastInsemination == null || !(lastInsemination.Timestamp > lastPregnancyCheckEvent.Timestamp)))
            {
                return;
            }

            // Later keep-open and pregnancy-check events are removed first, so the new check
            // becomes the last of its kind.
            ClearCalendarEventAfterDate<KeepOpenEvent>(cow.AnimalID, false, info.PregnancyCheckDate.Value);
            ClearCalendarEventAfterDate<PregnancyCheckEvent>(cow.AnimalID, false, info.PregnancyCheckDate.Value);

            var pregnancyEvent = new PregnancyCheckEvent(cow.AnimalID, info.PregnancyCheckDate, null, null, checkResult);
            SetCalendarEvent<PregnancyCheckEvent>(info, cow.AnimalID, false, pregnancyEvent);
        }

        /// <summary>
        /// State 1 is pregnant and 2 is not pregnant; null, 4 and any other value give UNKNOWN.
        /// </summary>
        private static PregnancyCheckResult GetPregnancyCheckResult(CowInformation info)
        {
            switch(info.PregnancyState)
            {
                case 1:
                    return PregnancyCheckResult.PREGNANT;
                case 2:
                    return PregnancyCheckResult.NOT_PREGNANT;
                default:
                    return PregnancyCheckResult.UNKNOWN;
            }           
        }

        /// <summary>
        /// Walks back from the newest calving event. For lactation 3 with stored cycles 5, 4, 3, it
        /// removes 5 and 4. It also removes cycle 3 when its date differs from the record's calving
        /// date. It stops at the first lower cycle, the first event without a cycle, or after that
        /// single same-cycle removal.
        /// </summary>
        private void RemoveEventsWithHigherCycleNumbers(Cow cow, CowInformation info)
        {
            if (info.Lactation == null)
            {
                return;
            }

            CalvingEvent lastCalvingEvent = _serviceManager.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID, true);
            while (lastCalvingEvent != null && lastCalvingEvent.CycleNumber != null)
            {
                if (lastCalvingEvent.CycleNumber.Value > info.Lactation.Value)
                {
                    _serviceManager.CalendarService.RemoveCalendarEvent(lastCalvingEvent.Id);
                    lastCalvingEvent = _serviceManager.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID, true);
                }
                else if (lastCalvingEvent.Timestamp != null 
                    && lastCalvingEvent.CycleNumber.Value == info.Lactation 
                    && info.CalvingDate != null
                    && info.CalvingDate.Value.Date != lastCalvingEvent.Timestamp.Value.Date)
                {
                    _serviceManager.CalendarService.RemoveCalendarEvent(lastCalvingEvent.Id);
                    return;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing for a null timestamp or one in year 2000 or earlier. It first clears events
        /// of type T dated after the new event, so the remaining last event is on or before that
        /// date. A different date adds the new event. The same date only updates a pregnancy result
        /// or raises a calving cycle.
        /// </summary>
        private void SetCalendarEvent<T>(CowInformation info, int animalId, bool currentCycle, CalendarEvent eventToAdd) where T : CalendarEvent
        {
            if (eventToAdd.Timestamp == null || eventToAdd.Timestamp.GetValueOrDefault().Year <= 2000)
            {
                return;
            }

            try
            {
                ClearCalendarEventAfterDate<T>(animalId, currentCycle, eventToAdd.Timestamp.Value);
                var currentEvent = _serviceManager.CalendarService.GetLastEventOfType<T>(animalId, currentCycle);
                if (currentEvent == null || currentEvent.Timestamp == null)
                {
                    Logger.Info("Add calendar of cow: {0} {1} {2}", info.UserNumber, eventToAdd.Timestamp, eventToAdd.GetType().Name);
                    AddCalendarEventWithDefaultHour(eventToAdd);
                }
                else
                {
                    var currentDate = currentEvent.Timestamp.Value.Date;
                    var eventDate = eventToAdd.Timestamp?.Date;
                    if (currentDate != eventDate)
                    {
                        Logger.Info("Add calendar of cow: {0} {1} {2}", info.UserNumber, eventToAdd.Timestamp, eventToAdd.GetType().Name);
                        AddCalendarEventWithDefaultHour(eventToAdd);
                    }
                    else if (eventToAdd is PregnancyCheckEvent && currentEvent is PregnancyCheckEvent)
                    {
                        var currentPregnancyCheckEvent = currentEvent as PregnancyCheckEvent;
                        var pregnancyCheckEvent = eventToAdd as PregnancyCheckEvent;
                        if (currentPregnancyCheckEvent.PregnancyCheckResult != pregnancyCheckEvent.PregnancyCheckResult)
                        {
                            var timestamp = pregnancyCheckEvent.Timestamp?.ToString() ?? "unknown timestamp";
                            Logger.Info("Updating calendar of cow {0} to {1} {2}", info.UserNumber, timestamp, pregnancyCheckEvent.GetType().Name);
                            currentPregnancyCheckEvent.PregnancyCheckResult = pregnancyCheckEvent.PregnancyCheckResult;
                            _serviceManager.CalendarService.ModifyCalendarEvent(currentPregnancyCheckEvent);
                        }
                    }
                    else if(eventToAdd is CalvingEvent calvingEvent && currentEvent is CalvingEvent currentCalvingEvent &&
                        calvingEvent.CycleNumber != null && (currentCalvingEvent.CycleNumber == null || currentCalvingEvent.CycleNumber.Value < calvingEvent.CycleNumber.Value))
                    {
                        string timestamp = calvingEvent.Timestamp?.ToString() ?? "unknown timestamp";
                        Logger.Info("Updating calendar of cow {0} to {1} {2}", info.UserNumber, timestamp, calvingEvent.GetType().Name);
                        currentCalvingEvent.CycleNumber = calvingEvent.CycleNumber;
                        _serviceManager.CalendarService.ModifyCalendarEvent(currentCalvingEvent);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(info.AdisErrorLine);
                Logger.Error(e, "Invalid calendar event of cow {0}", info.UserNumber);
            }
        }        

        /// <summary>
        /// Repeatedly removes the newest event of type T while its date is strictly after
        /// afterDate; times of day are ignored. For example, with afterDate on day 10 and events on
        /// days 5, 12 and 15, days 15 and 12 are removed. It also stops at an event without a
        /// timestamp.
        /// </summary>
        private void ClearCalendarEventAfterDate<T>(int animalId, bool currentCycle, DateTime afterDate) where T : CalendarEvent
        {
            while (true)
            {
                T lastEvent = _serviceManager.CalendarService.GetLastEventOfType<T>(animalId, currentCycle);
                if (lastEvent == null || lastEvent.Timestamp == null)
                {
                    break;
                }

                DateTime timestamp = lastEvent.Timestamp.Value;
                if (timestamp.Date <= afterDate.Date)
                {
                    break;
                }
                _serviceManager.CalendarService.RemoveCalendarEvent(lastEvent.Id);
            }            
        }

        private void AddCalendarEventWithDefaultHour(CalendarEvent eventToAdd)
        {
            if (eventToAdd.Timestamp != null)
            {
                var timestamp = eventToAdd.Timestamp.Value;
                // Changes the passed event itself, setting its time to 12:00:00 on the same day,
                // before it is stored.
                eventToAdd.Timestamp = new DateTime(timestamp.Year, timestamp.Month, timestamp.Day, 12, 0, 0);
            }
            _serviceManager.CalendarService.AddCalendarEvent(eventToAdd);
        }

    }    
}
