/*
 * Applies an ADIS export to the herd services. Process reads the request list and header, then
 * applies synchronization events (departures, creations, renumberings). It then parses the cow
 * definition events and passes them to CowInfoProcessor, and when feeding is licensed it passes
 * the file to AdisMsReaderFeed. OpenFile rejects missing or stale files by setting a state and
 * returning null instead of throwing. The constructor fetches the group and feed-plan ids that
 * CreateCow gives new animals. ParseAdisFile removes each number it reads from the caller's
 * dictionary, so what is left is the cows the file did not mention.
 */
using Adis;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Adis
{
    public class AdisMsReader : BaseImporter<IAdisFile>
    {
        public List<AdisRequest> RequestedEvents { get; private set; }

        /// <summary>
        /// Stays -1 when feeding is not licensed; CreateCow only uses it under that same licence
        /// check.
        /// </summary>
        private readonly int _unknownAnimalFeedPlanId = -1;

        /// <summary>
        /// Stays -1 when the group lookup fails with a ConnectionException, and CreateCow then
        /// assigns group -1 to the cows it adds or reuses.
        /// </summary>
        private readonly int _unknownAnimalGroupId = -1;

        public AdisMsReader(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState)
            : base(serviceManager, licenseManager, currentState, State.ReadMs)
        {
            // Unlike the group lookup below, a failure here is not caught and leaves the
            // constructor with the exception.
            if (licenseManager.HasFeeding)
            {
                _unknownAnimalFeedPlanId = serviceManager.FeedPlanService.GetUnknownAnimalsFeedPlanId();
            }

            try
            {
                _unknownAnimalGroupId = serviceManager.LivestockService.GetUnknownAnimalsGroupID();
            }
            catch (com.obrovan.dweb.interfacing.ConnectionException)
            {
                Logger.Warn("Could not get unknown animal group id, using default value -1");
            }
        }

        /// <summary>
        /// A null return signals failure. Missing and stale files also set a state, while an
        /// exception from AdisFile.Open is only logged.
        /// </summary>
        protected override IAdisFile OpenFile(string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                {
                    CurrentState.SetState(State.NoImportFile);
                    Logger.Warn("Import file does not exist: {0}", filepath);
                    return null;
                }

                var lastWriteTime = File.GetLastWriteTime(filepath);
                var difference = DateTime.Now - lastWriteTime;
                // TimeSpan.Days counts whole days, so a file written 3 days and 23 hours ago is
                // still accepted and one written 4 days ago is rejected.
                if (difference.Days > 3)
                {
                    CurrentState.SetState(State.OldImportFile);
                    Logger.Error("Old import file: {0}", filepath);
                    return null;
                }

                var adisFile = new AdisFile();
                adisFile.Open(filepath);
                return adisFile;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Could not open file `{0}'", filepath);
                return null;
            }
        }

        /// <summary>
        /// Synchronization runs before the cow lines are processed, so CowInfoProcessor works
        /// against the herd after departures, creations and renumberings have been applied.
        /// </summary>
        public override void Process(IAdisFile adisFile, IEnumerable<Cow> cows)
        {
            RequestedEvents = adisFile.GetRequests();

            // ReadHeader may throw, which stops the import before any herd change is made.
            var hasHeader = ReadHeader(adisFile);

            ReadSynchronization(adisFile);

            // ToDictionary throws if two of the given cows share a UserNumber. ParseAdisFile then
            // removes the numbers it finds, so the dictionary ends up holding only cows absent
            // from the file.
            var currentCows = cows.ToDictionary(x => x.UserNumber);

            CurrentState.SetState(State.ReadCow);

            var cowInformations = ParseAdisFile(adisFile, currentCows);

            var processor = new CowInfoProcessor(ServiceManager, LicenseManager, CurrentState);

            processor.ReadCowInformation(cowInformations);

            // Cows absent from the file are removed only on a Gea system whose file carries the
            // GEA header.
            if (LicenseManager.IsGea & hasHeader)
            {
                processor.RemoveCowsNotInFile(currentCows);
            }

            processor.RemoveInvalidCows();

            if (LicenseManager.HasFeeding)
            {
                var reader = new AdisMsReaderFeed(ServiceManager, LicenseManager, CurrentState);
                reader.ReadFeedInformation(adisFile);
            }
        }

        /// <summary>
        /// With no cow definition, the result is empty and the dictionary is left untouched, so
        /// every passed cow counts as absent. Invalid lines are left out of the result but their
        /// numbers are still removed, so a malformed line still keeps its cow from being treated as
        /// absent. Removing a number that is not in the dictionary does nothing.
        /// </summary>
        public static List<CowInformation> ParseAdisFile(IAdisFile adisFile, Dictionary<int, Cow> cows)
        {
            var result = new List<CowInformation>();

            var definition = AdisHelper.GetDefinition(adisFile, DdiConstant.CowDefinition);

            if (definition == null)
            {
                return result;
            }

            var events = adisFile.GetEventsOfDefinition(definition);
            foreach (var adisEvent in events)
            {
                var cowInformation = CowInformation.FromAdis(adisEvent);

                if (cowInformation.IsValid)
                {
                    result.Add(cowInformation);
                }

                cows.Remove(cowInformation.UserNumber);
            }

            return result;
        }

        //returns true if brinebex updater otherwise false
        private bool ReadHeader(IAdisFile adisFile)
        {
            var brinebexHeader = AdisHelper.HasGeaHeader(adisFile);

            var hasLicense = ServiceManager.LicenseService.HasLicenseForModule("VELOS TAURUS") || ServiceManager.LicenseService.HasLicenseForModule("VELOS TAURUS V2");

            // Non-Gea systems skip this check. A Gea system needs either the GEA header or one of
            // the two module licences, otherwise the whole import stops here.
            if (this.LicenseManager.IsGea && !(brinebexHeader || hasLicense))
            {
                throw new Exception("No Taurus license, this system can only connect to DP5");
            }

            return brinebexHeader;
        }

        /// <summary>
        /// Events are bucketed by sync code in a SortedDictionary, which iterates keys in ascending
        /// order. All departures therefore run before all creations, and those before all
        /// renumberings, whatever their order in the file.
        /// </summary>
        private void ReadSynchronization(IAdisFile adisFile)
        {
            var syncDefinition = AdisHelper.GetDefinition(adisFile, DdiConstant.SyncDefinition);
            if (syncDefinition == null)
                return;

            CurrentState.SetState(State.ReadSynchronization);

            var sortedEvents = new SortedDictionary<int, List<SynchronizeInformation>>
            {
                { 1, new List<SynchronizeInformation>() }, //departure
                { 2, new List<SynchronizeInformation>() }, //create
                { 3, new List<SynchronizeInformation>() }, //renumber
            };

            var events = adisFile.GetEventsOfDefinition(syncDefinition);
            foreach (var adisEvent in events)
            {
                // Lines with any other status are ignored and are not counted for progress.
                if (adisEvent.LineStatus == LineStatus.New || adisEvent.LineStatus == LineStatus.Confirmed)
                {
                    var responder = AdisHelper.GetResponder(adisEvent, DdiConstant.ResponderNumber);
                    var newResponder = AdisHelper.GetResponder(adisEvent, DdiConstant.ResponderNumberNew);
                    var info = new SynchronizeInformation();
                    info.Parse(adisEvent, responder, newResponder);
                    var syncCode = AdisHelper.GetData<int>(adisEvent, DdiConstant.SyncCode);
                    // Codes other than 1, 2 and 3 are logged and dropped, so they are not counted
                    // in the total either.
                    if (sortedEvents.TryGetValue(syncCode, out var infos))
                    {
                        infos.Add(info);
                    }
                    else
                    {
                        Logger.Warn("Unknown synchronization code {0}", syncCode);
                    }
                }
            }

            // Counted after filtering, so the progress reaches exactly this total.
            var total = sortedEvents.Sum(pair => pair.Value.Count);
            CurrentState.InitializeProcessCounter(total);

            int progress = 0;
            foreach (var pair in sortedEvents)
            {
                var synccode = pair.Key;
                foreach (var info in pair.Value)
                {
                    switch (synccode)
                    {
                        case 1: //departure
                            DepartureCow(info);
                            break;
                        case 2: //create
                            CreateCow(info);
                            break;
                        case 3: //renumber
                            RenumberCow(info);
                            break;
                    }

                    CurrentState.SetProgress(++progress);
                }
            }
        }

        /// <summary>
        /// Looks up by responder only when it is valid, then falls back to the number. If neither
        /// finds a Cow, it logs and returns without changes.
        /// </summary>
        private void DepartureCow(SynchronizeInformation info)
        {
            Cow cow = null;
            if (info.Responder != null && info.Responder.IsValid)
            {
                cow = ServiceManager.LivestockService.GetAnimalByResponder(info.Responder) as Cow;
            }

            if (cow == null)
            {
                cow = ServiceManager.LivestockService.GetAnimalByNumber(info.Number) as Cow;
            }

            if (cow == null)
            {
                var message = string.Format("number: {0}", info.Number);
                if (info.Responder != null && info.Responder.IsValid)
                {
                    message = "responder number " + info.Responder.Value + " and " + message;
                }

                Logger.Warn("Cow with {0} could not be found", message);
                return;
            }

            ServiceManager.LivestockService.RemoveAnimal(cow.AnimalID);
        }

        /// <summary>
        /// New numbers must lie in 0..99999, and a missing or invalid responder returns silently.
        /// </summary>
        private void CreateCow(SynchronizeInformation info)
        {
            if (info.NewNumber < 0 || info.NewNumber > 99999)
            {
                Logger.Warn("New animal number is invalid: {0}", info.NewNumber);
                return;
            }

            if (info.Responder == null || !info.Responder.IsValid)
            {
                return;
            }

            var cow = new Cow();
            bool isNew = false;
            try
            {
                // An animal already holding this responder is reused only when its UserNumber is
                // -1. In that case isNew is set true and the record is modified rather than added;
                // any other number aborts the creation.
                var existingAnimal = ServiceManager.LivestockService.GetAnimalByResponder(info.Responder) as Cow;
                if (existingAnimal != null)
                {
                    if (existingAnimal.UserNumber != -1)
                    {
                        Logger.Warn("There is already an animal with responder number {0}", info.Responder);
                        return;
                    }

                    cow = existingAnimal;
                    isNew = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not create cow");
                return;
            }

            cow.UserNumber = info.NewNumber;
            cow.SetResponder(0, info.Responder);
            // The group is overwritten even on a reused record.
            cow.GroupID = _unknownAnimalGroupId;

            try
            {
                int animalId;
                if (isNew)
                {
                    ServiceManager.LivestockService.ModifyAnimal(cow);
                    animalId = cow.AnimalID;
                }
                else
                {
                    animalId = ServiceManager.LivestockService.AddAnimal(cow);
                }

                if (LicenseManager.HasFeeding)
                {
                    ServiceManager.FeedPlanService.SetFeedPlanIDForAnimal(animalId, _unknownAnimalFeedPlanId);
                }

                // On a reused record that already has a birth event, that event is changed only
                // when its timestamp is missing or differs, and it takes the incoming value
                // unchanged. Otherwise a new birth event is added at noon of the birth date, so a
                // time of 03:15 becomes 12:00 on the same day.
                if (info.DateOfBirth != null)
                {
                    bool addBirth = true;
                    if (isNew)
                    {
                        var currentBirth = ServiceManager.CalendarService.GetLastEventOfType<BirthEvent>(animalId);
                        if (currentBirth != null)
                        {
                            addBirth = false;
                            if (!currentBirth.Timestamp.HasValue || info.DateOfBirth.Value != currentBirth.Timestamp.Value)
                            {
                                currentBirth.Timestamp = info.DateOfBirth;
                                ServiceManager.CalendarService.ModifyCalendarEvent(currentBirth);
                            }
                        }
                    }

                    if (addBirth)
                    {
                        var birthdate = info.DateOfBirth.Value;
                        var timestamp = new DateTime(birthdate.Year, birthdate.Month, birthdate.Day, 12, 0, 0);
                        var calendarEvent = new BirthEvent(animalId, timestamp, null, null);
                        ServiceManager.CalendarService.AddCalendarEvent(calendarEvent);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not add new animal {0}", info.NewNumber);
            }
        }

        /// <summary>
        /// Allows numbers up to 999999, wider than CreateCow's 99999.
        /// </summary>
        private void RenumberCow(SynchronizeInformation info)
        {
            if (info.NewNumber < 0 || info.NewNumber > 999999)
            {
                Logger.Warn("Animal renumbering is invalid: {0}", info.NewNumber);
                return;
            }

            Cow cow = null;
            // Unlike DepartureCow, the responder is used for lookup whenever it is non-null,
            // without checking IsValid.
            if (info.Responder != null)
            {
                cow = ServiceManager.LivestockService.GetAnimalByResponder(info.Responder) as Cow;
            }

            if (cow == null)
            {
                cow = ServiceManager.LivestockService.GetAnimalByNumber(info.Number) as Cow;
            }

            if (cow == null)
            {
                Logger.Warn("Cow with responder number {0} could not be found", info.Responder is null ? "unknown" : info.Responder.ToString());
                return;
            }

            cow.UserNumber = info.NewNumber;
            // Responder slot 0 is replaced by the new responder even when that is null.
            cow.SetResponder(0, info.NewResponder);

            try
            {
                ServiceManager.LivestockService.ModifyAnimal(cow);

                if (info.DateOfBirth is null)
                {
                    return;
                }

                // An existing birth event is updated, but none is created when the cow has no
                // birth event.
                var birthEvent = ServiceManager.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID);
                if (birthEvent == null)
                {
                    return;
                }

                birthEvent.Timestamp = info.DateOfBirth;
                ServiceManager.CalendarService.ModifyCalendarEvent(birthEvent);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not renumber animal {0}:{1} to {2}:{3}", info.Number, info.Responder is null ? "-1" : info.Responder.ToString(), info.NewNumber, info.NewResponder is null ? "-1" : info.NewResponder.ToString());
            }
        }

        /// <summary>
        /// Holds the fields of one synchronization line; Parse fills every property from the event
        /// and the two responders passed in.
        /// </summary>
        private class SynchronizeInformation
        {
            public com.obrovan.agri.identifier.Responder Responder
            {
                get; private set;
            }

            public com.obrovan.agri.identifier.Responder NewResponder
            {
                get; private set;
            }

            public int Number
            {
                get; private set;
            }

            public int NewNumber
            {
                get; private set;
            }

            public DateTime? DateOfBirth
            {
                get; private set;
            }

            public void Parse(AdisEvent adisEvent, com.obrovan.agri.identifier.Responder responder, com.obrovan.agri.identifier.Responder newResponder)
            {
                Responder = responder;
                NewResponder = newResponder;
                Number = AdisHelper.GetData<int>(adisEvent, DdiConstant.CowNumber);
                NewNumber = AdisHelper.GetData<int>(adisEvent, DdiConstant.CowNumberNew);
                DateOfBirth = AdisHelper.GetData<DateTime?>(adisEvent, DdiConstant.Birthdate);
            }
        }
    }
}
