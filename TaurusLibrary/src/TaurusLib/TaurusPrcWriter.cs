/*
 * Builds an ADIS output from a cow list: a header event first, then cow, feed, milk and weight
 * rows, each under a definition copied from the matching request. ExportFile can append default
 * requests first. WriteEvents then finds each request by event number, and the Write…Header
 * methods check that it holds its required columns. It then writes one row per cow, per cow and
 * feed type, or per milking. Module licences decide which feed and milk data is read and where
 * group numbers come from. The injected ITaurusState is reset and advanced in each phase so a
 * caller can follow progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Adis;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.administration;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.plan;
using com.obrovan.agri.services.attention.data;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.calendar.service;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.services.routing;


namespace TaurusLib
{
    /// <summary>
    /// Keeps only the two flags and the progress sink between calls, so one instance can run
    /// ExportFile repeatedly; each call only adds definitions and events to the AdisFile it is
    /// handed.
    /// </summary>
    public class TaurusPrcWriter
    {
        #region Constructors
        /// <summary>
        /// feedInParlour sets the header's last column and decides whether parlour feed is summed
        /// into its own feed column; forceReadAll makes ExportFile append its own requests before
        /// writing.
        /// </summary>
        public TaurusPrcWriter(bool forceReadAll, bool feedInParlour, ITaurusState currentState)
        {
            FeedInParlour = feedInParlour;
            _currentState = currentState;
            ForceReadAll = forceReadAll;
        }
        #endregion

        #region local property's
        /// <summary>
        /// FeedInParlour.
        /// </summary>
        private bool FeedInParlour { get; }

        /// <summary>Returns true if all information must be read from Velos</summary>
        private bool ForceReadAll { get; }
        #endregion

        #region object references and properties

        /// <summary>
        /// Each write phase calls InitializeProcessCounter with its item count, then SetState, then
        /// SetProgress once per item, counting from 1.
        /// </summary>
        private readonly ITaurusState _currentState;
        #endregion


        /// <summary>
        /// Returns 0 on every path; failures inside the phases are logged or thrown, never reported
        /// through the result. The caller's requestedEvents list is modified when ForceReadAll is
        /// set.
        /// </summary>
        public int ExportFile(AdisFile adisFile, List<AdisRequest> requestedEvents, List<Cow> cowList)
        {
            Logger.Log("Export file started " + adisFile.FileName, LogLevel.Info);

            // The appended requests join the caller's list, so that list must not already hold
            // requests with the same event numbers: WriteEvents fetches each with Single, which
            // throws when two match.
            if (ForceReadAll)
            {
                Logger.Log("Write all info from Velos", LogLevel.Info);
                AddRequestCowInformation(requestedEvents);
                AddRequestFeedInformation(requestedEvents);
                AddRequestMilkInformation(requestedEvents);
                AddRequestWeightInformation(requestedEvents);
            }

            WriteEvents(adisFile, requestedEvents, cowList);

            return 0;
        }

        /// <summary>
        /// Builds the request for cow rows; each AddDdi gives a column number with its length and
        /// resolution, the values the header methods later copy from ColumnDefinitions. It is added
        /// without any licence check, unlike the feed and milk requests.
        /// </summary>
        private void AddRequestCowInformation(List<AdisRequest> requestedEvents)
        {
            AdisRequest request = new AdisRequest(201863);
            request.AddDdi(201896, 6, 0);
            request.AddDdi(201812, 15, 0);
            request.AddDdi(200064, 2, 0);
            request.AddDdi(201695, 8, 0);
            request.AddDdi(200042, 8, 0);
            request.AddDdi(200050, 8, 0);
            request.AddDdi(200513, 8, 0);
            request.AddDdi(201743, 8, 0);
            request.AddDdi(900058, 2, 0);
            request.AddDdi(900085, 1, 0);
            request.AddDdi(900059, 8, 0);
            request.AddDdi(200981);    // SpecialNeedsGroup, 1000009
            request.AddDdi(203875);    // SpecialNeedsGroup, 1000010 
            request.AddDdi(202461, 15, 0);
            requestedEvents.Add(request);
        }
        /// <summary>
        /// The feed request is added only with the feeding licence, which WriteEvents checks again
        /// before writing feed rows. It includes column 201854, which WriteFeedInformation fills
        /// only when FeedInParlour is set.
        /// </summary>
        private void AddRequestFeedInformation(List<AdisRequest> requestedEvents)
        {
            if (ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING"))
            {
                //request events
                AdisRequest request = new AdisRequest(201865);
                request.AddDdi(201896, 6, 0);
                request.AddDdi(201859, 1, 0);
                request.AddDdi(201828, 6, 3);
                request.AddDdi(201854, 6, 3);
                request.AddDdi(201855);
                request.AddDdi(201831, 6, 3);
                request.AddDdi(201856, 8, 3);
                requestedEvents.Add(request);
            }
        }
        /// <summary>
        /// The milk request is added only with the milking licence; its optional columns
        /// (temperature, speed, flow, place) are filled by WriteMilkInformation only when present
        /// here.
        /// </summary>
        private void AddRequestMilkInformation(List<AdisRequest> requestedEvents)
        {
            if(ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS MILKING"))
            {            
                //request events
                AdisRequest request = new AdisRequest(201866);
                request.AddDdi(201896, 6, 0);
                request.AddDdi(201729, 8, 0);
                request.AddDdi(202513, 6, 0);
                request.AddDdi(200488, 3, 1);
                request.AddDdi(201592, 6, 1);
                request.AddDdi(200489, 3, 1);
                request.AddDdi(201830, 3, 1);
                request.AddDdi(201596, 3, 1);
                request.AddDdi(201860, 2, 0);
                requestedEvents.Add(request);
            }
        }
        /// <summary>
        /// Added without a licence check; it carries all four columns WriteWeightHeader requires,
        /// so the weight definition gets written even though WriteWeightInformation produces no
        /// rows.
        /// </summary>
        private void AddRequestWeightInformation(List<AdisRequest> requestedEvents)
        {
            //request events
            AdisRequest request = new AdisRequest(201867);
            request.AddDdi(201896, 6, 0);
            request.AddDdi(200273, 8, 0);
            request.AddDdi(201595, 6, 0);
            request.AddDdi(200278, 4, 0);
            requestedEvents.Add(request);
        }

        /// <summary>
        /// Runs the phases in a fixed order (cow, feed, milk, weight), each independent of the
        /// others. A phase runs only when its request is present, and the feed and milk phases also
        /// need their licences.
        /// </summary>
        protected void WriteEvents(AdisFile adisFile, List<AdisRequest> requestedEvents, List<Cow> cowList)
        {
            WriteTaurusHeader(adisFile);
            Logger.Log("Processing ADIS prc file: ", LogLevel.Info);


            // The header is already in the file when this returns, so a list holding only the
            // weight request produces a header-only output.
            if(!requestedEvents.Any(x => x.EventNumber == 201863 || x.EventNumber == 201865 || x.EventNumber == 201866))
                {
                Logger.Log("No data to write", LogLevel.Info);
                return;
                    }
            AdisRequest request;

            if (requestedEvents.Any(x => x.EventNumber == 201863))
            {
                request = requestedEvents.Single(x => x.EventNumber == 201863);

                // The cow phase counts one step per cow, including cows that are later skipped.
                _currentState.InitializeProcessCounter(cowList.Count);
                _currentState.SetState(State.WriteCow);


                // The licence decides what "group" means. With feeding it is the cow's feed plan
                // and its plan number. Without feeding it is the livestock group and its user
                // number.
                bool feeding = ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING");
                Dictionary<int, int> groupIdToNumberDictionary;
                Dictionary<int, int> animalIdToFeedPlanDictionary = new Dictionary<int, int>();
                // define Group
                if (feeding)
                {
                    //get all feed plans
                    List<FeedPlan> allFeedPlans = ServiceManager.Current.FeedPlanService.GetAllFeedPlans();
                    // Keys are feed plan ids and values the plan numbers; WriteGroupInformation
                    // turns a cow's plan id into the number written.
                    groupIdToNumberDictionary = allFeedPlans.ToDictionary(x => x.Id, x => x.Number);

                    //fill animal to feed plan id, because it cannot be found easily at TaurusPrcWriter
                    foreach (FeedPlan feedPlan in allFeedPlans)
                    {
                        var animalIdsInFeedPlan = ServiceManager.Current.FeedPlanService.GetAnimalIDsOfFeedPlan(feedPlan.Id);
                        foreach (int animalId in animalIdsInFeedPlan)
                        {
                            // Dictionary.Add throws on a repeated key, so each animal may be
                            // listed under only one feed plan; an animal in two plans stops the
                            // export here.
                            animalIdToFeedPlanDictionary.Add(animalId, feedPlan.Id);
                        }
                    }
                }
                else
                {
                    // Maps livestock group ids to their user numbers; the cow's own GroupID is
                    // looked up in it below.
                    groupIdToNumberDictionary = ServiceManager.Current.LivestockService.GetGroups().ToDictionary(x => x.GroupID, x => x.UserNumber);
                }
                Logger.Log("WriteCowInformation", LogLevel.Info);
                // Returns null when the request lacks any of 201896, 201812 or 200042.
                AdisDefinition def = WriteCowInformationHeader(adisFile, request);
                int nCowProcessed = 0;
                foreach (Cow cow in cowList)
                {
                    // Progress is advanced before the row is built, so skipped cows still move the
                    // counter.
                    _currentState.SetProgress(++nCowProcessed);
                    AdisEvent item = WriteCowInformation(cow, def, request);
                    // A null item means the cow was skipped: negative user number or an exception
                    // while reading its data.
                    if (item != null)
                    {
                        int groupId;
                        if (feeding)
                        {
                            if (animalIdToFeedPlanDictionary.ContainsKey(cow.AnimalID))
                            {
                                groupId = animalIdToFeedPlanDictionary[cow.AnimalID];
                            }
                            else
                            {
                                // -1 marks a cow in no feed plan; WriteGroupInformation writes the
                                // group column only when the id is a key, so such a cow gets no
                                // group value.
                                groupId = -1;
                            }
                        }
                        else
                        {
                            groupId = cow.GroupID;
                        }
                        WriteGroupInformation(item, groupId, groupIdToNumberDictionary, request);
                        adisFile.AddEvent(item);
                    }
                }
            }

            // Starts false so that an exception from the licence check leaves feed rows unwritten.
            bool feedLicense = false;
            try
            {
                feedLicense = ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING");
            }
            catch (Exception e)
            {
            }
            if (feedLicense)
            {
                if (requestedEvents.Any(x => x.EventNumber == 201865))
                {
                    request = requestedEvents.Single(x => x.EventNumber == 201865);
                    Logger.Log("WriteFeedInformation", LogLevel.Info);
                    // Returns null unless the request holds 201896, 201859, 201828 and at least
                    // one of 201831 or 201856.
                    AdisDefinition def = WriteFeedHeader(adisFile, request);
                    
                    // Read all feed items
                    var feedTypes = ServiceManager.Current.FeedService.GetFeedTypes();

                    // Indicate start of feed data reading
                    _currentState.InitializeProcessCounter(feedTypes.Count * cowList.Count);
                    _currentState.SetState(State.WriteFeed);

                    if (def != null)
                    {
                        // The counter covers every cow and feed type pair. For example, 3 feed
                        // types and 100 cows set it to 300, and it is advanced once per pair.
                        int progress = 0;
                        foreach (var cow in cowList)
                        {
                            foreach (var type in feedTypes)
                            {
                                _currentState.SetProgress(++progress);
                                // One row per cow and feed type, written even when the day's
                                // totals are zero; cows with a negative user number are skipped
                                // inside.
                                WriteFeedInformation(cow, type, adisFile, def, request);
                            }
                        }
                    }
                }
            }

            bool milkLicense = feedLicense;
            try
            {
                milkLicense = ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS MILKING");
            }
            catch (Exception e)
            {
            }


            // Milk rows need the milking licence and a request passing WriteMilkHeader's column
            // check.
            if (milkLicense)
            {
                if (requestedEvents.Any(x => x.EventNumber == 201866))
                {
                    request = requestedEvents.Single(x => x.EventNumber == 201866);

                    _currentState.InitializeProcessCounter(cowList.Count);
                    _currentState.SetState(State.WriteMilk);
                    Logger.Log("WriteMilkInformation", LogLevel.Info);
                    AdisDefinition def = WriteMilkHeader(adisFile, request);
                    if (def != null)
                    {
                        int nCowProcessed = 0;
                        foreach (Cow cow in cowList)
                        {
                            _currentState.SetProgress(++nCowProcessed);
                            // Each cow may add several rows, one per milking with a yield above
                            // zero in the last five days.
                            WriteMilkInformation(cow, adisFile, def, request);
                        }
                    }
                }
            }


            // Weight runs without a licence check; with a valid request it adds the definition and
            // walks the cows, but WriteWeightInformation writes nothing.
            if (requestedEvents.Any(x => x.EventNumber == 201867))
            {
                request = requestedEvents.Single(x => x.EventNumber == 201867);

                _currentState.InitializeProcessCounter(cowList.Count);
                _currentState.SetState(State.WriteWeight);
                Logger.Log("WriteWeightInformation", LogLevel.Info);
                AdisDefinition def = WriteWeightHeader(adisFile, request);

                if (def != null)
                {
                    int nCowProcessed = 0;
                    foreach (Cow cow in cowList)
                    {
                        _currentState.SetProgress(++nCowProcessed);
                        WriteWeightInformation(cow, adisFile, def, request);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the single header row under its own definition 201861. With the feeding licence,
        /// the cycle count and the feeding-station start time come from FeedService; otherwise
        /// fixed fallbacks are used.
        /// </summary>
        private void WriteTaurusHeader(IAdisFile adisFile)
        {
            // One captured timestamp fills both 201575 and 201576, so the two columns cannot
            // disagree.
            var now = DateTime.Now;
            Logger.Log("Write taurus header", LogLevel.Info);
            int cycles = 0;
            // Fallback start time is the current hour and minute with seconds dropped; cycles fall
            // back to 0.
            TimeSpan? startTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);
            if (ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING"))
            {
                try
                {
                    var nCycles = ServiceManager.Current.FeedService.GetDefaultNumberOfCycles();
                    startTime = ServiceManager.Current.FeedService.GetFeedStartTime(FeedingLocationCategory.FeedingStation);   
                    // A missing configured count becomes 24. If either service call throws, cycles
                    // stays 0, because it is assigned only after both calls succeed.
                    cycles = nCycles.HasValue? nCycles.Value : 24;
                }
                catch (Exception e)
                {
                }
            }

            // The header definition fixes each column's length and resolution; every column added
            // here is filled with SetData below.
            var definition = new AdisDefinition(201861);
            definition.AddDdi(0, 8, 0);   // constant 'DD'
            definition.AddDdi(201575, 8, 0);
            definition.AddDdi(201576, 6, 0);
            definition.AddDdi(201577, 1, 0);
            definition.AddDdi(201681, 24, 0);
            definition.AddDdi(201682, 24, 0);
            definition.AddDdi(502012, 10, 0);
            definition.AddDdi(201684, 8, 0);
            definition.AddDdi(201685, 8, 0);
            definition.AddDdi(201843, 15, 0);
            definition.AddDdi(201844, 6, 0);
            definition.AddDdi(201845, 4, 0);
            definition.AddDdi(201846, 2, 0);
            definition.AddDdi(201580, 6, 0);
            definition.AddDdi(201579, 2, 0);
            definition.AddDdi(201847, 1, 0);
            definition.AddDdi(201848, 1, 0);
            adisFile.AddDefinition(definition);

            // The event is created from the definition just added, so it carries exactly these
            // columns.
            AdisEvent taurusHeader = definition.CreateAdisEvent();
            
            taurusHeader.SetData(0, "DD");
            taurusHeader.SetData(201575, now);
            taurusHeader.SetData(201576, now);
            taurusHeader.SetData(201577, "0"); // UTC time

            taurusHeader.SetData(201681, "OBROVAN");
            taurusHeader.SetData(201682, "");
            taurusHeader.SetData(502012, "Velos");
            taurusHeader.SetData(201684, "2.2");
            taurusHeader.SetData(201685, "STK 2.2");
            taurusHeader.SetData(201843, 99999);
            taurusHeader.SetData(201844, 999999);
            taurusHeader.SetData(201845, 9999);
            taurusHeader.SetData(201846, 99);
            taurusHeader.SetData(201580, startTime);
            taurusHeader.SetData(201579, cycles);
            taurusHeader.SetData(201847, 9);
            // Written as 1 or 0 in the one-character column.
            taurusHeader.SetData(201848, FeedInParlour ? 1 : 0);

            adisFile.AddEvent(taurusHeader);
        }

        /// <summary>
        /// Requires all four weight columns. It then copies every column of the request, optional
        /// ones included, so the definition mirrors the request exactly.
        /// </summary>
        private AdisDefinition WriteWeightHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            if (!requestedEvent.Contains(201896) || !requestedEvent.Contains(200273) || !requestedEvent.Contains(201595) || !requestedEvent.Contains(200278))
            {
                Logger.Log("WriteWeightHeader(), Not all of the required events (201896, 200273, 201595, 200278) are requested.", LogLevel.Warning);
                return null;
            }


            AdisDefinition definition = new AdisDefinition(201867, LineStatus.Shown);
            foreach (ColumnDefinition item in requestedEvent.ColumnDefinitions)
            {
                definition.AddDdi(item.Ddi, item.Length, item.Resolution);
            }
            adisFile.AddDefinition(definition);

            return definition;
        }
        private AdisDefinition WriteFeedHeader(IAdisFile adisFile, AdisRequest requestedEvent)
        {
            // && binds tighter than ||, so the test reads "any of the first three missing, or both
            // 201831 and 201856 missing". For example, a request with 201856 but no 201831 passes.
            if (!requestedEvent.Contains(201896) || !requestedEvent.Contains(201859) || !requestedEvent.Contains(201828)
                || !requestedEvent.Contains(201831) && !requestedEvent.Contains(201856)) // 201831 == 13.1 201856 == 13.2
            {
                Logger.Log("WriteFeedHeader(), Not all of the required events (201896, 201859, 201828 and (201831 or 201856) ) are requested.", LogLevel.Warning);
                return null;
            }


            AdisDefinition definition = new AdisDefinition(201865, LineStatus.Shown);
            foreach (ColumnDefinition item in requestedEvent.ColumnDefinitions)
            {
                definition.AddDdi(item.Ddi, item.Length, item.Resolution);
            }
            adisFile.AddDefinition(definition);

            return definition;
        }
        private AdisDefinition WriteMilkHeader(AdisFile adisFile, AdisRequest requestedEvent)
        {
            // Same precedence as in WriteFeedHeader: the first four columns are all required, and
            // then at least one of 201592 or 201897.
            if (!requestedEvent.Contains(201896) || !requestedEvent.Contains(201729) || !requestedEvent.Contains(202513) || !requestedEvent.Contains(200488)
                || !requestedEvent.Contains(201592) && !requestedEvent.Contains(201897)) // 201592 == 13.0 201897 == 13.1a 
            {
                Logger.Log("WriteMilkHeader(), Not all of the required events (201896, 201729, 202513, 200488 and (201592 or 201897) ) are requested.", LogLevel.Warning);
                return null;
            }


            AdisDefinition definition = new AdisDefinition(201866, LineStatus.Shown);
            foreach (ColumnDefinition item in requestedEvent.ColumnDefinitions)
            {
                definition.AddDdi(item.Ddi, item.Length, item.Resolution);
            }
            adisFile.AddDefinition(definition);

            return definition;
        }
        private AdisDefinition WriteCowInformationHeader(AdisFile adisFile, AdisRequest requestedEvent)
        {
            // The cow definition requires the user number, responder and calving columns; others
            // are copied if present.
            if (!requestedEvent.Contains(201896) || !requestedEvent.Contains(201812) || !requestedEvent.Contains(200042))
            {
                Console.WriteLine("WriteCowInformationHeader(), Not all of the required events (201896, 201812, 200042) are requested.");
                return null;
            }

            AdisDefinition definition = new AdisDefinition(201863, LineStatus.Shown);
            foreach (ColumnDefinition item in requestedEvent.ColumnDefinitions)
            {
                definition.AddDdi(item.Ddi, item.Length, item.Resolution);
            }
            adisFile.AddDefinition(definition);
            
            return definition;
        }

        /// <summary>
        /// Builds one cow row. The user number and first responder are always set, and the dates
        /// come from the calendar's last event of each type. Any exception is logged and turns into
        /// null, so one bad cow does not stop the loop.
        /// </summary>
        private static AdisEvent WriteCowInformation(Cow cow, AdisDefinition def, AdisRequest requestedEvent)
        {
            try
            {
                // A negative user number yields no row; only the responder is logged.
                if (cow.UserNumber < 0)
                {
                    Logger.Log("Write Cow information unknown responder: " + cow.GetResponder(0).Value, LogLevel.Info);
                    return null;
                }

                var cowItem = def.CreateAdisEvent();
                Logger.Log("Write Cow information: " + cow.UserNumber, LogLevel.Info);

                cowItem.SetData(201896, cow.UserNumber);
                cowItem.SetData(201812, cow.GetResponder(0).Value);

                // birthdate
                if (requestedEvent.Contains(201695))
                {
                    // Dates only from years after 1990 are written. For example, a 1990-06-01
                    // birth is left empty and a 1991-01-01 birth is written.
                    BirthEvent birthEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID);
                    if (birthEvent != null)
                        if (birthEvent.Timestamp.HasValue)
                            if (birthEvent.Timestamp.Value.Year > 1990)
                                cowItem.SetData(201695, birthEvent.Timestamp.Value);
                }

                // The life number column is written only when both requested and non-null.
                if (requestedEvent.Contains(202461))
                    if (cow.LifeNumber != null)
                        cowItem.SetData(202461, cow.LifeNumber);

                // cow calving
                CalvingEvent calvingEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<CalvingEvent>(cow.AnimalID);
                // The calving date is written without checking the request, which
                // WriteCowInformationHeader already requires to hold 200042.
                if (calvingEvent != null)
                    if (calvingEvent.Timestamp.HasValue)
                        if (calvingEvent.Timestamp.Value.Year > 1990)
                            cowItem.SetData(200042, calvingEvent.Timestamp.Value);

                // cow last insemination 
                if (requestedEvent.Contains(200050))
                {
                    InseminationEvent insemEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<InseminationEvent>(cow.AnimalID);
                    if (insemEvent != null)
                        if (insemEvent.Timestamp.HasValue)
                            if (insemEvent.Timestamp.Value.Year > 1990)
                                cowItem.SetData(200050, insemEvent.Timestamp.Value);
                }

                // cow last drying date
                if (requestedEvent.Contains(200513))
                {
                    DryoffEvent dryOffEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<DryoffEvent>(cow.AnimalID);
                    if (dryOffEvent != null)
                        if (dryOffEvent.Timestamp.HasValue)
                            if (dryOffEvent.Timestamp.Value.Year > 1990)
                                cowItem.SetData(200513, dryOffEvent.Timestamp.Value);
                }

                // cow last heat date
                if (requestedEvent.Contains(201743))
                {
                    HeatEvent heatEvent = ServiceManager.Current.CalendarService.GetLastEventOfType<HeatEvent>(cow.AnimalID);
                    if (heatEvent != null)
                        if (heatEvent.Timestamp.HasValue)
                            if (heatEvent.Timestamp.Value.Year > 1990)
                                cowItem.SetData(201743, heatEvent.Timestamp.Value);
                }
                return cowItem;
            }
            catch (Exception ex)
            {
                // The user number and exception message are joined with no separator in the log
                // text.
                Logger.Log("Cannot write cow information of: " + cow.UserNumber + ex.Message, LogLevel.Error);
                return null;
            }
        }
        /// <summary>
        /// Writes the group column only when it was requested and the id is a known key; otherwise
        /// the row keeps no group value.
        /// </summary>
        private static void WriteGroupInformation(AdisEvent adisEvent, int groupId, IReadOnlyDictionary<int, int> idToNumber, AdisRequest requestedEvent)
        {
            if (requestedEvent.Contains(200064) && idToNumber.ContainsKey(groupId))
            {
                int groupNumber = idToNumber[groupId];

                // until all system support group number > 99 the main office has to do the mapping group number > 99 to group number = 1
                if (groupNumber > 99)
                    groupNumber = 1;

                // For example, a group number 150 is written as 1, while 42 is written unchanged.
                adisEvent.SetData(200064, groupNumber);
            }
        }

        /// <summary>
        /// Sums one cow's totals for one feed type over the last ended feed day. Totals and the
        /// remainder are written in the stored units divided by 1000, and parlour feed goes into
        /// its own column when FeedInParlour is set.
        /// </summary>
        private void WriteFeedInformation(Animal cow, FeedType feedtype, AdisFile adisFile, AdisDefinition def, AdisRequest requestedEvent)
        {
            if (adisFile == null)
            {
                throw new ArgumentNullException("adisFile");
            }

            if (cow.UserNumber < 0)
            {
                Logger.Log("Write Feed information unknown responder: " + cow.GetResponder(0).Value, LogLevel.Info);
                return;
            }

            var feedItem = def.CreateAdisEvent();
            Logger.Log("Write Feed information: " + cow.UserNumber, LogLevel.Info);

            feedItem.SetData(201896, cow.UserNumber);
            feedItem.SetData(201859, feedtype.Number);


            int normalTotal = 0;
            int normalFed=0;
            int feedInParlour = 0;
            // Requeste the FeedDayTotals per feedType for the last day
            int days = 1;
            // Asks for one day of totals, possibly one entry per feeding location; entries whose
            // day has not yet ended are dropped below.
            var totals = ServiceManager.Current.FeedService.GetFeedDayTotalsForNumberOfDays(days, cow.AnimalID, feedtype.FeedTypeID);
            foreach (FeedDayTotals total in totals)
            {
                // only export feed days that have already ended
                if (!total.FeedDayStart.HasValue || total.FeedDayStart.Value >= DateTime.Today)
                    continue;

                switch (total.FeedingLocationCategory)
                {
                    // Normal and Disabled totals are left out entirely: continue skips the sums
                    // after the switch.
                    case FeedingLocationCategory.Normal:
                        continue;
                    case FeedingLocationCategory.Disabled:
                        continue;
                    case FeedingLocationCategory.Parlour:
                        // Parlour feed is summed into the parlour column only with the flag, but
                        // it always counts toward normalTotal below.
                        if (FeedInParlour)
                            feedInParlour += total.FeedTotal;
                        
                        break;
                    case FeedingLocationCategory.FeedingStation:
                        break;
                    default:
                        break;
                }

                // FeedingStation, Parlour and unlisted categories reach this point. For example, a
                // station total of 3000 and a parlour total of 1500 give normalTotal 4500.
                normalTotal += total.FeedTotal;
                normalFed += total.FeedTotalFed;
            } // end foreach

            // For example, normalTotal 4500 is written as 4.5.
            feedItem.SetData(201828, (float)(normalTotal / 1000.0));

            // The remainder is clamped to the range 0..normalTotal. With a total of 5000, fed 3000
            // gives 2.0, and fed 6000 gives 0.
            float normalRemaining = normalTotal - normalFed;
            if (normalRemaining < 0)
                normalRemaining = 0;
            if (normalRemaining >= normalTotal)
                normalRemaining = normalTotal;
            feedItem.SetData(201831, (float)(normalRemaining / 1000.0));

            // The event's own column set is checked, so nothing is written when the request had no
            // 201854.
            if(FeedInParlour)
                if(feedItem.Contains(201854))
                    feedItem.SetData(201854, (float)(feedInParlour / 1000.0));


            adisFile.AddEvent(feedItem);

        }
        /// <summary>
        /// Writes one row per milking with a positive yield in the last five days. The yield is
        /// divided by 1000, and the optional columns are written only when requested.
        /// </summary>
        private static void WriteMilkInformation(Animal cow, IAdisFile adisFile, AdisDefinition def, AdisRequest requestedEvent)
        {
            if (cow.UserNumber < 0)
            {
                Logger.Log("Write Milk information unknown responder: " + cow.GetResponder(0).Value, LogLevel.Info);
                return;
            }

            short days = Convert.ToInt16(5);

            // Five days are counted back from the current time, 120 hours, not from midnight.
            DateTime startDate = DateTime.Now - new TimeSpan(days * 24, 0, 0);

            Logger.Log("Write Milk information: " + cow.UserNumber, LogLevel.Info);

            List<Milking> milkings = ServiceManager.Current.MilkingService.GetMilkingsForAnimalSince(cow.AnimalID, startDate);
            foreach (Milking milking in milkings)
            {
                // Milkings with zero or negative yield produce no row.
                if (milking.MilkYield > 0)
                {
                    AdisEvent milkItem = def.CreateAdisEvent();

                    milkItem.SetData(201896, cow.UserNumber);
                    milkItem.SetData(201729, milking.DateVisit);
                    milkItem.SetData(202513, milking.DateVisit);
                    // For example, a stored yield of 12000 is written as 12.
                    milkItem.SetData(200488, milking.MilkYield / 1000f);

                    if (requestedEvent.Contains(200489))
                        milkItem.SetData(200489, milking.Temperature);

                    // For example, a stored speed of 350 is written as 3.5.
                    if (requestedEvent.Contains(201830))
                        milkItem.SetData(201830, milking.MaxMilkSpeed / 100f);

                    if (requestedEvent.Contains(201596))
                    {
                        if (milking.MilkTime > 0)
                        {
                            // Yield divided by 1000 over time divided by 60. For example, 12000
                            // and 300 give 12 / 5 = 2.4; when the time is zero or less, no flow is
                            // written.
                            float milkingFlow = (milking.MilkYield / 1000f) / (milking.MilkTime / 60f);
                            milkItem.SetData(201596, milkingFlow);
                        }
                    }

                    if (requestedEvent.Contains(201860))
                        milkItem.SetData(201860, milking.MilkPlace);

                    adisFile.AddEvent(milkItem);
                }
            } // end for each
        }
        /// <summary>
        /// Writes no rows, so the weight phase contributes only its definition and progress
        /// updates.
        /// </summary>
        private static void WriteWeightInformation(Cow cow, IAdisFile adisFile, AdisDefinition def, AdisRequest requestedEvent)
        {
            // the weight information is not available in Velos.
        }

    }
}
