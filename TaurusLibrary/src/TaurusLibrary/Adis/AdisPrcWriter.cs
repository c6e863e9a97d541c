/*
 * Builds an ADIS process file from cow, feeding and milking data for a list of cows. Process can
 * first append a fixed set of requests to the shared request list. WriteEvents then always adds a
 * header event. For each requested definition it checks that the request holds the required
 * columns, declares a matching definition, and adds events: one per cow for cow data, one per cow
 * and feed type for feed totals, and one per qualifying milking. Feed and milk sections run only
 * when the license manager reports those features, and progress goes to the shared state. The
 * DdiConstant enum supplies the numeric identifiers for definitions and columns.
 */
using Adis;
using com.obrovan.agri.feeding;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using System;
using System.Collections.Generic;
using System.Linq;
using TaurusLibrary.Domain;
using FeedDayTotals = com.obrovan.agri.feeding.administration.FeedDayTotals;
using FeedPlan = com.obrovan.agri.feeding.plan.FeedPlan;
using FeedType = com.obrovan.agri.services.feed.FeedType;
using Milking = com.obrovan.agri.services.milking.Milking;

namespace TaurusLibrary.Adis
{
    /// <summary>
    /// Exporter whose file type is IAdisFile; the base constructor receives State.WritePrc as the
    /// starting state.
    /// </summary>
    public class AdisPrcWriter : BaseExporter<IAdisFile>
    {
        /// <summary>
        /// When true, Process appends a full default request for each licensed section before
        /// writing, so the output does not depend only on what the caller asked for.
        /// </summary>
        private readonly bool _forceReadAll;
        /// <summary>
        /// Held by reference: the AddRequest methods append to the caller's own list, so that list
        /// grows when forceReadAll is set.
        /// </summary>
        private readonly List<AdisRequest> _requestedEvents;

        public AdisPrcWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool forceReadAll, List<AdisRequest> requestedEvents)
            : base(serviceManager, licenseManager, currentState, State.WritePrc)
        {
            _forceReadAll = forceReadAll;
            _requestedEvents = requestedEvents;
        }

        /// <summary>
        /// The path is not used here; a new, empty AdisFile collects definitions and events in
        /// memory until Finalize writes them out.
        /// </summary>
        protected override IAdisFile CreateFile(string filepath)
        {
            return new AdisFile();
        }

        /// <summary>
        /// The feed and milk requests are added only under their licenses, and WriteEvents checks
        /// the same licenses again, so an unlicensed section writes nothing even if the caller
        /// requested it.
        /// </summary>
        public override void Process(IAdisFile adisFile, List<Cow> cows)
        {
            if (_forceReadAll)
            {
                Logger.Info("Writing all info from Velos");

                // Add all request events
                AddRequestCowInformation();
                if (LicenseManager.HasFeeding)
                {
                    AddRequestFeedInformation();
                }

                if (LicenseManager.HasMilking)
                {
                    AddRequestMilkInformation();
                }

                AddRequestWeightInformation();
            }

            WriteEvents(adisFile, cows);
        }

        /// <summary>
        /// Writes everything that Process added to the in-memory file out to the given path.
        /// </summary>
        protected override void Finalize(IAdisFile adisFile, string filepath)
        {
            adisFile.WriteToFile(filepath);
        }

        #region Request events

        /// <summary>
        /// The three columns right after the definition number are CowNumber, ResponderNumber and
        /// GroupNumber; WriteCowInformationHeader also requires CalvingDate, which is added below,
        /// so this default request passes that check.
        /// </summary>
        private void AddRequestCowInformation()
        {
            // Cow definition 
            AdisRequest adisRequest = new AdisRequest((int)DdiConstant.CowDefinition);
            // The number after the column identifier is its length; CowNumber is 6 long, which
            // fits the MaxCowNumber of 999999 written in the header.
            AdisHelper.AddDdi(adisRequest, DdiConstant.CowNumber, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.ResponderNumber, 15);
            AdisHelper.AddDdi(adisRequest, DdiConstant.GroupNumber, 4);

            // Optional events
            AdisHelper.AddDdi(adisRequest, DdiConstant.Birthdate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.CalvingDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.InseminationDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.DryOffDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.HeatDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.LactationNumber, 2);
            AdisHelper.AddDdi(adisRequest, DdiConstant.PregnancyState, 1);
            AdisHelper.AddDdi(adisRequest, DdiConstant.PregnancyCheckDate, 8);
            // These raw column numbers are added without a length; WriteCowInformation sets no
            // value for them.
            adisRequest.AddDdi(200981);
            adisRequest.AddDdi(203875);
            AdisHelper.AddDdi(adisRequest, DdiConstant.LifeNumber, 15);

            _requestedEvents.Add(adisRequest);
        }

        /// <summary>
        /// Includes FeedBalance as well as FeedBalanceTotal, although WriteFeedHeader needs only
        /// one of the two.
        /// </summary>
        private void AddRequestFeedInformation()
        {
            // Feed definition 
            AdisRequest adisRequest = new AdisRequest((int)DdiConstant.FeedingDefinition);
            AdisHelper.AddDdi(adisRequest, DdiConstant.CowNumber, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.FeedTypeNumber, 1);
            // The second number is the resolution; together with the length, it is copied as is
            // into the definition built in WriteFeedHeader.
            AdisHelper.AddDdi(adisRequest, DdiConstant.FeedTotal, 6, 3);
            AdisHelper.AddDdi(adisRequest, DdiConstant.FeedParlorTotal, 6, 3);
            adisRequest.AddDdi(201855);

            // Optional definitions
            AdisHelper.AddDdi(adisRequest, DdiConstant.FeedBalance, 6, 3);
            AdisHelper.AddDdi(adisRequest, DdiConstant.FeedBalanceTotal, 8, 3);

            _requestedEvents.Add(adisRequest);
        }

        /// <summary>
        /// MilkYieldTotal is included so that the "MilkYieldTotal or LactationProcedure" condition
        /// in WriteMilkHeader is met.
        /// </summary>
        private void AddRequestMilkInformation()
        {
            // Milking definition 
            AdisRequest adisRequest = new AdisRequest((int)DdiConstant.MilkingDefinition);
            AdisHelper.AddDdi(adisRequest, DdiConstant.CowNumber, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkYieldDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkYieldTime, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkYield, 3, 1);

            // Optional definitions
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkYieldTotal, 6, 1);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkTemperature, 3, 1);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkSpeedMax, 3, 1);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkSpeedAvg, 3, 1);
            AdisHelper.AddDdi(adisRequest, DdiConstant.MilkPlace, 2);

            _requestedEvents.Add(adisRequest);
        }

        /// <summary>
        /// Holds exactly the four columns that WriteWeightHeader requires.
        /// </summary>
        private void AddRequestWeightInformation()
        {
            // Weight definition 
            AdisRequest adisRequest = new AdisRequest((int)DdiConstant.WeightDefinition);
            AdisHelper.AddDdi(adisRequest, DdiConstant.CowNumber, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.WeightDate, 8);
            AdisHelper.AddDdi(adisRequest, DdiConstant.WeightTime, 6);
            AdisHelper.AddDdi(adisRequest, DdiConstant.Weight, 4);

            _requestedEvents.Add(adisRequest);
        }

        #endregion

        #region Write Prc

        /// <summary>
        /// Sections are written in a fixed order: header, cows, feed, milk, weight. Each section
        /// looks up its request with Single, which throws if the list holds more than one request
        /// with the same event number.
        /// </summary>
        private void WriteEvents(IAdisFile adisFile, List<Cow> cows)
        {
            // The header is written before the request check, so even an empty request list yields
            // a file with a header event.
            WriteTaurusHeader(adisFile);
            Logger.Info("Processing ADIS prc file...");

            // Check if any event is requested
            if (!_requestedEvents.Any(x =>
                x.EventNumber == (int)DdiConstant.CowDefinition
                || x.EventNumber == (int)DdiConstant.FeedingDefinition
                || x.EventNumber ==(int)DdiConstant.MilkingDefinition
                || x.EventNumber == (int)DdiConstant.WeightDefinition))
            {
                // Leaves the file with the header event only.
                return;
            }

            AdisRequest adisRequest;

            // Write Cow definition
            if (_requestedEvents.Any(x => x.EventNumber == (int)DdiConstant.CowDefinition))
            {
                // Any above guarantees at least one match, so Single fails only if there are
                // duplicates.
                adisRequest = _requestedEvents.Single(x => x.EventNumber == (int) DdiConstant.CowDefinition);
                Dictionary<int, int> idToNumber;
                Dictionary<int, int> animalIdToFeedplanId = new Dictionary<int, int>();

                // Group numbers come from feed plans when feeding is licensed and from livestock
                // groups otherwise, so the group column means something different depending on the
                // license.
                if (LicenseManager.HasFeeding)
                {
                    // first write group information since you have this information while you write cow events already
                    List<FeedPlan> feedPlans = ServiceManager.FeedPlanService.GetAllFeedPlans();
                    // Maps plan Id to plan Number; ToDictionary throws if two plans share an Id.
                    idToNumber = feedPlans.ToDictionary(x => x.Id, x => x.Number);
                    foreach (FeedPlan feedPlan in feedPlans)
                    {
                        foreach (int animalid in ServiceManager.FeedPlanService.GetAnimalIDsOfFeedPlan(feedPlan.Id))
                        {
                            // Dictionary.Add throws if an animal is listed under two plans;
                            // nothing in this method catches that exception.
                            animalIdToFeedplanId.Add(animalid, feedPlan.Id);
                        }
                    }
                }
                else  //To support clients without feeding plans: weights and calving dates can be exported using the local cow groups.
                {
                    // Maps group ID to user number, to be looked up with cow.GroupID in the loop
                    // below.
                    idToNumber = ServiceManager.LivestockService.GetGroups()
                        .ToDictionary(x => x.GroupID, x => x.UserNumber);
                }

                // A null result means the request lacks a required column; the whole cow section
                // is then skipped, and nothing else after it in WriteEvents runs either.
                AdisDefinition adisDefinition = WriteCowInformationHeader(adisFile, adisRequest);

                if (adisDefinition == null)
                {
                    return;
                }

                int count = 0;
                foreach (Cow cow in cows)
                {
                    // Counts every cow, including cows that WriteCowInformation skips, so progress
                    // reaches cows.Count.
                    CurrentState.SetProgress(++count);

                    AdisEvent adisEvent = WriteCowInformation(cow, adisDefinition, adisRequest);
                    if (adisEvent != null)
                    {
                        // bool value in request when group belonging to cow is requested
                        if (LicenseManager.HasFeeding)
                        {
                            // With feeding, a cow that is in no plan gets no group column value;
                            // without feeding, every cow goes to WriteGroupInformation, which
                            // ignores group IDs it cannot find.
                            if (animalIdToFeedplanId.ContainsKey(cow.AnimalID))
                            {
                                int feedplanId = animalIdToFeedplanId[cow.AnimalID];
                                WriteGroupInformation(adisEvent, feedplanId, idToNumber, adisRequest);
                            }
                        }
                        else
                        {
                            WriteGroupInformation(adisEvent, cow.GroupID, idToNumber, adisRequest);
                        }

                        // An event is added only after its group column has been filled, so each
                        // cow's line is complete when it goes into the file.
                        adisFile.AddEvent(adisEvent);
                    }
                }
            } //End Write cow definition

            // Write Feed definition
            if (LicenseManager.HasFeeding)
            {
                // A failing header check in this section skips only the feed section; milk and
                // weight still run.
                if (_requestedEvents.Any(x => x.EventNumber == (int) DdiConstant.FeedingDefinition))
                {
                    adisRequest = _requestedEvents.Single(x => x.EventNumber == (int) DdiConstant.FeedingDefinition);
                    AdisDefinition adisDefinition = WriteFeedHeader(adisFile, adisRequest);
                    List<FeedType> feedTypes = ServiceManager.FeedService.GetFeedTypes();

                    if (adisDefinition != null)
                    {
                        Logger.Info("Writing feed information");
                        // Feed work is counted per cow and feed type pair: for example, 3 feed
                        // types and 200 cows give a counter of 600.
                        CurrentState.InitializeProcessCounter(feedTypes.Count*cows.Count);
                        CurrentState.SetState(State.WriteFeed);

                        int feedCount = 0;
                        foreach (Cow cow in cows)
                        {
                            foreach (FeedType feedType in feedTypes)
                            {
                                WriteFeedInformation(cow, feedType, adisFile, adisDefinition);
                                // Incremented even when WriteFeedInformation returns early for a
                                // cow with a negative user number, so the count still reaches its
                                // total.
                                CurrentState.SetProgress(++feedCount);
                            }
                        }
                    }
                }
            } //End Write feed definition

            // Write Milk definition
            if (LicenseManager.HasMilking)
            {
                if (_requestedEvents.Any(x => x.EventNumber == (int) DdiConstant.MilkingDefinition))
                {
                    adisRequest = _requestedEvents.Single(x => x.EventNumber == (int) DdiConstant.MilkingDefinition);
                    AdisDefinition adisDefinition = WriteMilkHeader(adisFile, adisRequest);

                    if (adisDefinition != null)
                    {
                        Logger.Info("Writing milk information");
                        // One step per cow, however many milkings each cow gets.
                        CurrentState.InitializeProcessCounter(cows.Count);
                        CurrentState.SetState(State.WriteMilk);

                        int cowCount = 0;
                        foreach (Cow cow in cows)
                        {
                            WriteMilkInformation(cow, adisFile, adisDefinition, adisRequest);
                            CurrentState.SetProgress(++cowCount);
                        }
                    }
                }
            } //End Write milk definition

            // Write Weight definition; the unit keeps no weights, so the definition has no lines
            if (_requestedEvents.Any(x => x.EventNumber == (int) DdiConstant.WeightDefinition))
            {
                // The definition returned by WriteWeightHeader is not used, because no weight
                // events are added after it.
                adisRequest = _requestedEvents.Single(x => x.EventNumber == (int) DdiConstant.WeightDefinition);
                CurrentState.SetState(State.WriteWeight);
                WriteWeightHeader(adisFile, adisRequest);
            } //End Write weight definition
        }

        /// <summary>
        /// The header event carries the file date and time from a single clock reading, so the two
        /// always agree, along with fixed capacity limits and the feed cycle settings.
        /// </summary>
        private void WriteTaurusHeader(IAdisFile adisFile)
        {
            DateTime currentDate = DateTime.Now;
            Logger.Info("Writing Taurus header");
            int feedCyclesPerDay = 0;
            // Default start is the current hour and minute with seconds set to zero; it stays in
            // use when feeding is not licensed or the lookups below fail.
            TimeSpan feedStartTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);

            if (LicenseManager.HasFeeding)
            {
                try
                {
                    // A null default cycle count falls back to 24.
                    int numberOfCycles = ServiceManager.FeedService.GetDefaultNumberOfCycles() ?? 24;
                    // Integer division: 24 cycles give 1, 6 give 4, 5 give 4. A count of 0 throws,
                    // and the catch below leaves feedCyclesPerDay at 0.
                    feedCyclesPerDay = 24 / numberOfCycles;
                    // The cast throws if the service returns null. The catch then keeps the
                    // default start time, but feedCyclesPerDay keeps the value just computed.
                    feedStartTime = (TimeSpan) ServiceManager.FeedService.GetFeedStartTime(FeedingLocationCategory.OTHER);
                }
                catch
                {
                    // Use default values
                }
            }

            // The header definition is added to the file before its event, the same order the
            // other sections follow.
            AdisDefinition adisDefinition = AdisHelper.CreateHeaderDefinition();
            adisFile.AddDefinition(adisDefinition);

            AdisEvent adisEvent = adisDefinition.CreateAdisEvent();
            AdisHelper.SetData(adisEvent, DdiConstant.DataDict, "DD");
            AdisHelper.SetData(adisEvent, DdiConstant.FileDate, currentDate);
            AdisHelper.SetData(adisEvent, DdiConstant.FileTime, currentDate);
            AdisHelper.SetData(adisEvent, DdiConstant.SystemStatus, "0");
            AdisHelper.SetData(adisEvent, DdiConstant.SenderName, "OBROVAN");
            AdisHelper.SetData(adisEvent, DdiConstant.ReceiverName, "");
            AdisHelper.SetData(adisEvent, DdiConstant.ProcessCompType, "Velos");
            AdisHelper.SetData(adisEvent, DdiConstant.ProductVersion, "2.2");
            AdisHelper.SetData(adisEvent, DdiConstant.DataDictVersion, "STK 2.2");
            // These maxima match limits elsewhere in the class: MaxGroupNumber 9999 is the upper
            // bound WriteGroupInformation clamps to.
            AdisHelper.SetData(adisEvent, DdiConstant.MaxResponderNumber, 99999);
            AdisHelper.SetData(adisEvent, DdiConstant.MaxCowNumber, 999999);
            AdisHelper.SetData(adisEvent, DdiConstant.MaxCowsTotal, 9999);
            AdisHelper.SetData(adisEvent, DdiConstant.MaxGroupNumber, 9999);
            AdisHelper.SetData(adisEvent, DdiConstant.StartTimeFeedCycle, feedStartTime);
            AdisHelper.SetData(adisEvent, DdiConstant.FeedCycle, feedCyclesPerDay);
            AdisHelper.SetData(adisEvent, DdiConstant.FeedTypes, 9);
            // Reports one parlour feed type only when parlour feeding is licensed; this matches
            // WriteFeedInformation, which fills FeedParlorTotal only under the same license.
            AdisHelper.SetData(adisEvent, DdiConstant.FeedParlorTypes, LicenseManager.HasFeedInParlour ? 1 : 0);

            adisFile.AddEvent(adisEvent);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the request needs CowNumber, FeedTypeNumber
        /// and FeedTotal, plus at least one of FeedBalance or FeedBalanceTotal. Otherwise it
        /// returns null and adds nothing to the file.
        /// </summary>
        private static AdisDefinition WriteFeedHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            // Check if requested event is not a feed def
            if (!AdisHelper.Contains(requestedEvent, DdiConstant.CowNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.FeedTypeNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.FeedTotal) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.FeedBalance) &&
                !AdisHelper.Contains(requestedEvent, DdiConstant.FeedBalanceTotal))
            {
                Logger.Warn(
                    "WriteFeedHeader; Not all of the required events (201896, 201859, 201828 and (201831 or 201856)) are requested");
                return null;
            }

            // The definition copies every requested column with its length and resolution, in
            // request order, so the event columns follow what was requested rather than a fixed
            // layout.
            AdisDefinition adisDefinition = new AdisDefinition((int) DdiConstant.FeedingDefinition,
                global::Adis.LineStatus.Normal);
            foreach (ColumnDefinition columnDefinition in requestedEvent.ColumnDefinitions)
            {
                adisDefinition.AddDdi(columnDefinition.Ddi, columnDefinition.Length, columnDefinition.Resolution);
            }

            adisFile.AddDefinition(adisDefinition);

            return adisDefinition;
        }

        /// <summary>
        /// Same pattern as WriteFeedHeader: it needs CowNumber, MilkYieldDate, MilkYieldTime and
        /// MilkYield, plus MilkYieldTotal or LactationProcedure.
        /// </summary>
        private static AdisDefinition WriteMilkHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            // Check if requested event is not a milk def
            if (!AdisHelper.Contains(requestedEvent, DdiConstant.CowNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.MilkYieldDate) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.MilkYieldTime) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.MilkYield) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.MilkYieldTotal) &&
                !AdisHelper.Contains(requestedEvent, DdiConstant.LactationProcedure))
            {
                // The numbers in this message are the DdiConstant values of the required columns
                // listed in the condition above.
                Logger.Warn(
                    "WriteMilkHeader; Not all of the required events (201896, 201729, 202513, 200488 and (201592 or 201897)) are requested");
                return null;
            }

            AdisDefinition adisDefinition = new AdisDefinition((int) DdiConstant.MilkingDefinition,
                global::Adis.LineStatus.Normal);
            foreach (ColumnDefinition columnDefinition in requestedEvent.ColumnDefinitions)
            {
                adisDefinition.AddDdi(columnDefinition.Ddi, columnDefinition.Length, columnDefinition.Resolution);
            }

            adisFile.AddDefinition(adisDefinition);

            return adisDefinition;
        }

        /// <summary>
        /// Needs all four columns, with no alternatives; on success the definition is added to the
        /// file and returned.
        /// </summary>
        private static AdisDefinition WriteWeightHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            // Check if requested event is not a weight def
            if (!AdisHelper.Contains(requestedEvent, DdiConstant.CowNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.WeightDate) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.WeightTime) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.Weight))
            {
                Logger.Warn(
                    "WriteWeightHeader; Not all of the required events (201896, 200273, 201595, 200278) are requested");
                return null;
            }

            AdisDefinition adisDefinition = new AdisDefinition((int) DdiConstant.WeightDefinition,
                global::Adis.LineStatus.Normal);
            foreach (ColumnDefinition columnDefinition in requestedEvent.ColumnDefinitions)
            {
                adisDefinition.AddDdi(columnDefinition.Ddi, columnDefinition.Length, columnDefinition.Resolution);
            }

            adisFile.AddDefinition(adisDefinition);

            return adisDefinition;
        }

        /// <summary>
        /// CalvingDate is required here, which is why WriteCowInformation sets the calving date
        /// without checking the request.
        /// </summary>
        private static AdisDefinition WriteCowInformationHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            // Check if requested event is not a cow def
            if (!AdisHelper.Contains(requestedEvent, DdiConstant.CowNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.ResponderNumber) ||
                !AdisHelper.Contains(requestedEvent, DdiConstant.CalvingDate))
            {
                Logger.Warn(
                    "WriteCowInformationHeader; Not all of the required events (201896, 201812, 200042) are requested");
                return null;
            }

            AdisDefinition adisDefinition = new AdisDefinition((int) DdiConstant.CowDefinition,
                global::Adis.LineStatus.Normal);
            foreach (ColumnDefinition columnDefinition in requestedEvent.ColumnDefinitions)
            {
                adisDefinition.AddDdi(columnDefinition.Ddi, columnDefinition.Length, columnDefinition.Resolution);
            }

            adisFile.AddDefinition(adisDefinition);

            return adisDefinition;
        }

        /// <summary>
        /// Returns null both for cows skipped on purpose and when any service call throws. The
        /// caller treats both the same and adds no event, so one failing cow does not stop the
        /// rest.
        /// </summary>
        private AdisEvent WriteCowInformation(Cow cow, AdisDefinition def, AdisRequest requestedEvent)
        {
            try
            {
                // A negative user number marks a cow that cannot be exported; the responder is
                // logged instead.
                if (cow.UserNumber < 0)
                {
                    Logger.Info("Write Cow information unknown responder: {0}", cow.GetResponder());
                    return null;
                }

                AdisEvent adisEvent = def.CreateAdisEvent();
                Logger.Info("Writing cow information; {0}", cow.UserNumber);


                AdisHelper.SetData(adisEvent, DdiConstant.CowNumber, cow.UserNumber);
                AdisHelper.SetData(adisEvent, DdiConstant.ResponderNumber, cow.GetResponder().ToString());

                if (AdisHelper.Contains(requestedEvent, DdiConstant.Birthdate))
                {
                    // Only the latest event of each type is used; each date lookup runs only when
                    // its column was requested, which saves calendar queries.
                    BirthEvent lastBirthEvent =
                        ServiceManager.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID);
                    if (lastBirthEvent != null)
                    {
                        // Dates in 1990 or earlier are left out: a timestamp in 1991 is written,
                        // one in 1990 is not.
                        if (lastBirthEvent.Timestamp.HasValue
                            && lastBirthEvent.Timestamp.Value.Year > 1990 // Prevent issue with ADIS, Year cannot be before 1900
                        )
                        {
                            AdisHelper.SetData(adisEvent, DdiConstant.Birthdate, lastBirthEvent.Timestamp.Value);
                        }
                    }
                }

                if (AdisHelper.Contains(requestedEvent, DdiConstant.LifeNumber) && cow.LifeNumber != null)
                {
                    AdisHelper.SetData(adisEvent, DdiConstant.LifeNumber, cow.LifeNumber);
                }           

                // No Contains check, because WriteCowInformationHeader has already made sure the
                // CalvingDate column exists.
                CalvingEvent lastCalvingEvent = ServiceManager.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID);
                if (lastCalvingEvent != null)
                {
                    if (lastCalvingEvent.Timestamp.HasValue
                        && lastCalvingEvent.Timestamp.Value.Year > 1990 // Prevent issue with ADIS, Year cannot be before 1900
                    )
                    {
                        AdisHelper.SetData(adisEvent, DdiConstant.CalvingDate, lastCalvingEvent.Timestamp.Value);
                    }
                }              

                if (AdisHelper.Contains(requestedEvent, DdiConstant.InseminationDate))
                {
                    InseminationEvent inseminationEvent =
                        ServiceManager.CalendarService.GetLastEventOfType<InseminationEvent>(cow.AnimalID);
                    if (inseminationEvent != null)
                    {
                        if (inseminationEvent.Timestamp.HasValue
                            && inseminationEvent.Timestamp.Value.Year > 1990 // Prevent issue with ADIS, Year cannot be before 1900
                        )
                        {
                            AdisHelper.SetData(adisEvent, DdiConstant.InseminationDate, inseminationEvent.Timestamp.Value);
                        }
                    }
                }

                if (AdisHelper.Contains(requestedEvent, DdiConstant.DryOffDate))
                {
                    DryoffEvent dryoffEvent = ServiceManager.CalendarService.GetLastEventOfType<DryoffEvent>(cow.AnimalID);
                    if (dryoffEvent != null)
                    {
                        if (dryoffEvent.Timestamp.HasValue
                            && dryoffEvent.Timestamp.Value.Year > 1990 // Prevent issue with ADIS, Year cannot be before 1900
                        )
                        {
                            AdisHelper.SetData(adisEvent, DdiConstant.DryOffDate, dryoffEvent.Timestamp.Value);
                        }
                    }
                }

                if (AdisHelper.Contains(requestedEvent, DdiConstant.HeatDate))
                {
                    HeatEvent heatEvent = ServiceManager.CalendarService.GetLastEventOfType<HeatEvent>(cow.AnimalID);
                    if (heatEvent != null)
                    {
                        if (heatEvent.Timestamp.HasValue 
                            && heatEvent.Timestamp.Value.Year > 1990 // Prevent issue with ADIS, Year cannot be before 1900
                        )
                        {
                            AdisHelper.SetData(adisEvent, DdiConstant.HeatDate, heatEvent.Timestamp.Value);
                        }
                    }
                }               

                return adisEvent;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Cannot write cow information of {0}", cow.UserNumber);
                return null;
            }
        }

        /// <summary>
        /// Does nothing when the request lacks GroupNumber or the ID is not in the map, so the
        /// group column then stays unset.
        /// </summary>
        private static void WriteGroupInformation(AdisEvent adisEvent, int groupId, IReadOnlyDictionary<int, int> idToNumber, AdisRequest requestedEvent)
        {
            if (AdisHelper.Contains(requestedEvent, DdiConstant.GroupNumber))
            {
                if (idToNumber.TryGetValue(groupId, out int groupNumber))
                {
                    // Clamps to the 0..9999 range: a plan number of 12345 becomes 9999, and -3
                    // becomes 0.
                    groupNumber = Math.Max(0, Math.Min(9999, groupNumber));
                    AdisHelper.SetData(adisEvent, DdiConstant.GroupNumber, groupNumber);
                }
            }
        }

        /// <summary>
        /// Adds one event for a cow and feed type, built from the completed feed days that the
        /// service returns for a one-day window.
        /// </summary>
        private void WriteFeedInformation(Cow cow, FeedType feedType, IAdisFile adisFile, AdisDefinition def)
        {
            if (adisFile == null)
            {
                throw new ArgumentNullException(nameof(adisFile));
            }

            // Such cows get no feed event; the caller still advances its progress counter.
            if (cow.UserNumber < 0)
            {
                Logger.Info("Write Feed information unknown responder: {0}", cow.GetResponder());
                return;
            }

            AdisEvent adisEvent = def.CreateAdisEvent();
            Logger.Info("Write Feed information: {0}", cow.UserNumber);

            AdisHelper.SetData(adisEvent, DdiConstant.CowNumber, cow.UserNumber);
            AdisHelper.SetData(adisEvent, DdiConstant.FeedTypeNumber, feedType.Number);

            int feedTotal = 0;
            int feedConsumed = 0;
            int parlorFeed = 0;

            IEnumerable<FeedDayTotals> results =
                ServiceManager.FeedService.GetFeedDayTotalsForNumberOfDays(1, cow.AnimalID, feedType.FeedTypeID);
            foreach (FeedDayTotals feedDayTotal in results)
            {
                if (!feedDayTotal.FeedDayStart.HasValue)
                {
                    // Should never happen.
                    continue;
                }

                // Skip the feed day that started today
                if (feedDayTotal.FeedDayStart.Value >= DateTime.Today)
                {
                    continue;
                }

                // Parlour feed is counted separately only with the parlour license. Every
                // location, parlour included, is still added to feedTotal below.
                switch (feedDayTotal.FeedingLocationCategory)
                {
                    case FeedingLocationCategory.MILK_PARLOUR:
                        if (LicenseManager.HasFeedInParlour)
                        {
                            parlorFeed += feedDayTotal.FeedTotal;
                        }

                        break;
                }

                // Aggregate daily feed amounts
                feedTotal += feedDayTotal.FeedTotal;
                // Summed over all remaining feed days and locations of this feed type.
                feedConsumed += feedDayTotal.FeedTotalFed;
            }

            // Total feed in kg
            AdisHelper.SetData(adisEvent, DdiConstant.FeedTotal, feedTotal/1000f);

            // Total balance in kg
            float balance = feedTotal - feedConsumed;
            // Clamps the balance to between 0 and the total. For example, total 5000 and fed 3200
            // give 1800, written as 1.8; fed 6000 gives -1000, which becomes 0.
            balance = Math.Max(0, Math.Min(balance, feedTotal));
            AdisHelper.SetData(adisEvent, DdiConstant.FeedBalance, balance/1000f);

            // Checks the event, not the request, for the column; with no parlour license the
            // column is left unset.
            if (LicenseManager.HasFeedInParlour && AdisHelper.Contains(adisEvent, DdiConstant.FeedParlorTotal))
            {
                AdisHelper.SetData(adisEvent, DdiConstant.FeedParlorTotal, parlorFeed/1000f);
            }

            adisFile.AddEvent(adisEvent);
        }

        /// <summary>
        /// Adds one event per milking since five days before today's midnight whose yield is
        /// positive. Each event gets the same date and time value for both the date and time
        /// columns.
        /// </summary>
        private void WriteMilkInformation(Cow cow, IAdisFile adisFile, AdisDefinition def,
            AdisRequest requestedEvent)
        {
            if (cow.UserNumber < 0)
            {
                Logger.Info("Write Milk information unknown responder: {0}", cow.GetResponder());
                return;
            }

            // DateTime.Today is local midnight, so the window starts at midnight five days back,
            // not five times 24 hours before now.
            DateTime fromDateTime = DateTime.Today.AddDays(-5);
            Logger.Info("Write Milk information: {0}", cow.UserNumber);

            // Get all test milkings regardless of state (confirmed or not yet confirmed)
            // Set fromDate to milkings from 5 days back, this should cover even 5days without milkings
            foreach (Milking milking in ServiceManager.MilkingService.GetMilkingsForAnimalSince(cow.AnimalID,
                fromDateTime))
            {
                // when the milk weight is zero. milk weight is put in the software when test milking is finished
                if (milking.MilkYield > 0)
                {
                    // Events are made only for milkings with a positive yield; milkings with zero
                    // yield produce no line.
                    AdisEvent adisEvent = def.CreateAdisEvent();

                    AdisHelper.SetData(adisEvent, DdiConstant.CowNumber, cow.UserNumber);
                    AdisHelper.SetData(adisEvent, DdiConstant.MilkYieldDate, milking.DateVisit);
                    AdisHelper.SetData(adisEvent, DdiConstant.MilkYieldTime, milking.DateVisit);
                    AdisHelper.SetData(adisEvent, DdiConstant.MilkYield, milking.MilkYield/1000f);

                    if (AdisHelper.Contains(requestedEvent, DdiConstant.MilkTemperature))
                    {
                        AdisHelper.SetData(adisEvent, DdiConstant.MilkTemperature, milking.Temperature);
                    }

                    if (AdisHelper.Contains(requestedEvent, DdiConstant.MilkSpeedMax))
                    {
                        // Divided by 100: a stored value of 350 is written as 3.5.
                        AdisHelper.SetData(adisEvent, DdiConstant.MilkSpeedMax, milking.MaxMilkSpeed/100f);
                    }

                    if (AdisHelper.Contains(requestedEvent, DdiConstant.MilkSpeedAvg))
                    {
                        if (milking.MilkTime > 0)
                        {
                            // Yield divided by 1000, then by the time divided by 60. For example,
                            // 12000 and 480 give 12 / 8 = 1.5 kg per minute; a zero time is
                            // skipped above to avoid dividing by zero.
                            float milkSpeed = milking.MilkYield/1000f/(milking.MilkTime/60f);
                            AdisHelper.SetData(adisEvent, DdiConstant.MilkSpeedAvg, milkSpeed /*kg per minute*/);
                        }
                    }

                    if (AdisHelper.Contains(requestedEvent, DdiConstant.MilkPlace))
                    {
                        AdisHelper.SetData(adisEvent, DdiConstant.MilkPlace, milking.MilkPlace);
                    }

                    adisFile.AddEvent(adisEvent);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Numeric identifiers cast to int for AdisRequest, AdisDefinition and AdisHelper calls. The
    /// 201861 to 201867 group serves as definition (event) numbers, and the other members name
    /// individual columns.
    /// </summary>
    public enum DdiConstant
    {
        HeaderDefinition = 201861,
        SyncDefinition = 201862,
        CowDefinition = 201863,
        FeedingDefinition = 201865,
        MilkingDefinition = 201866,
        WeightDefinition = 201867,

        /// <summary>
        /// The only member with value 0. The header event uses it as a column identifier, not as a
        /// default.
        /// </summary>
        DataDict = 0,
        FileDate = 201575,
        FileTime = 201576,
        SystemStatus = 201577,
        SenderName = 201681,
        ReceiverName = 201682,
        ProcessCompType = 502012,
        ProductVersion = 201684,
        DataDictVersion = 201685,
        MaxResponderNumber = 201843,
        MaxCowNumber = 201844,
        MaxCowsTotal = 201845,
        MaxGroupNumber = 201846,
        StartTimeFeedCycle = 201580,
        FeedCycle = 201579,
        FeedTypes = 201847,
        FeedParlorTypes = 201848,

        SyncCode = 201898,

        CowNumber = 201896,
        CowNumberNew = 201850,
        ResponderNumber = 201812,
        ResponderNumberNew = 201851,
        GroupNumber = 200064,
        FeedPlanId = 200068,  //Feedplan (Number)

        LifeNumber = 202461,
        Birthdate = 201695,
        CalvingDate = 200042,
        InseminationDate = 200050,
        DryOffDate = 200513,
        HeatDate = 201743,
        LactationNumber = 900058,
        PregnancyState = 900085,
        PregnancyCheckDate = 900059,
        KeepOpenDate = 900086,
        Responder2Option = 11812,

        FeedTypeNumber = 201859,
        FeedTotal = 201828,
        FeedParlorTotal = 201854,
        FeedBalance = 201831,
        FeedBalanceTotal = 201856,

        MilkYieldDate = 201729,
        MilkYieldTime = 202513,
        MilkYield = 200488,
        MilkYieldTotal = 201592,
        LactationProcedure = 201897,
        MilkTemperature = 200489,
        MilkSpeedMax = 201830,
        MilkSpeedAvg = 201596,
        MilkPlace = 201860,

        WeightDate = 200273,
        WeightTime = 201595,
        Weight = 200278,

        DeLavalCowNumber = 300001,
        DeLavalResponderNumber = 303931,
        DeLavalCalvingDate = 300035,
        DeLavalLactation = 300036,
        DeLavalGroupNumber = 300003,
        DeLavalBirthdate = 300033,
        DeLavalDryOffDate = 300194,
        DeLavalHeatDate = 300034,
        DeLavalInseminationDate = 300357,
        DeLavalPregnancyCheckDate = 351141,
        DeLavalPregnancyState = 304058,
        DeLavalResponder2 = 300348
    }
}
