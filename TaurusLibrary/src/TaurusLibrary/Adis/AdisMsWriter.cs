/*
 * Exports the herd into an ADIS file in up to three stages, which Process drives in order on an
 * in-memory AdisFile that Finalize writes to disk. The stages are one header record, one cow
 * record per animal, and, with a feeding license, one feeding record per feed type per cow. Cow
 * records combine groups, feed plans and calendar events fetched through the service manager.
 * Progress is reported to the shared state after each cow. WriteFeeding switches the state to
 * WriteFeed and restarts the count for its own pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Adis;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Adis
{
    public class AdisMsWriter : BaseExporter<IAdisFile>
    {
        public AdisMsWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState) : base(serviceManager, licenseManager, currentState, State.WriteMs)
        {}

        protected override IAdisFile CreateFile(string filepath)
        {
            return new AdisFile();
        }

        public override void Process(IAdisFile adisFile, List<Cow> cows)
        {
            WriteHeader(adisFile);
            WriteCows(adisFile, cows);
            if (LicenseManager.HasFeeding)
                WriteFeeding(adisFile, cows);
        }

        /// <summary>
        /// Sets only some of the header definition's fields, with fixed text for the sender,
        /// receiver and versions, and the current time for the file date and time.
        /// </summary>
        static void WriteHeader(IAdisFile adisFile)
        {
            AdisDefinition def = AdisHelper.CreateHeaderDefinition();
            adisFile.AddDefinition(def);
            AdisEvent e = def.CreateAdisEvent();
            e.SetData(DdiConstant.DataDict, "DD");
            e.SetData(DdiConstant.FileDate, DateTime.Now);
            e.SetData(DdiConstant.FileTime, DateTime.Now);
            e.SetData(DdiConstant.SenderName, "test");
            e.SetData(DdiConstant.ReceiverName, "test");
            e.SetData(DdiConstant.ProductVersion, "2.0");
            e.SetData(DdiConstant.DataDictVersion, "STK 2.0");
            adisFile.AddEvent(e);
        }

        void WriteCows(IAdisFile adisFile, List<Cow> cows)
        {
            AdisDefinition def = AdisHelper.CreateCowDefinition();
            adisFile.AddDefinition(def);
            // Groups are mapped from internal id to user number. ToDictionary throws on a
            // duplicate id, and a cow whose GroupID matches no group throws at the indexer on the
            // next line, as do two cows with the same AnimalID.
            List<Group> groups = ServiceManager.LivestockService.GetGroups();
            Dictionary<int, int> groupIdToGroupNumber = groups.ToDictionary(g => g.GroupID, g => g.UserNumber);
            Dictionary<int, int> animalGroupNumbers = cows.ToDictionary(c => c.AnimalID, c => groupIdToGroupNumber[c.GroupID]);
            Dictionary<int, int> animalFeedPlans = new Dictionary<int, int>(); 
            // Each animal maps to a single plan, so Add throws if one animal is listed under two
            // plans.
            if (LicenseManager.HasFeeding)
            {
                foreach (var plan in ServiceManager.FeedPlanService.GetAllFeedPlans())
                {
                    foreach (var animalId in ServiceManager.FeedPlanService.GetAnimalIDsOfFeedPlan(plan.Id))
                    {
                        animalFeedPlans.Add(animalId, plan.Id);
                    }
                }
            }
            int progress = 0;
            foreach (Cow cow in cows)
            {
                int lactationNumber = ServiceManager.CalendarService.GetCycleNumber(cow.AnimalID);
                // The birth date comes from the last BirthEvent, since the calendar loop below has
                // no birth case.
                var birthEvent = ServiceManager.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID, false);
                DateTime? birthDate = null;
                if (birthEvent != null)
                    birthDate = birthEvent.Timestamp;
                DateTime? calvingDate = null;
                DateTime? insemDate = null;
                DateTime? dryoffDate = null;
                DateTime? heatDate = null;
                DateTime? pregDate = null;
                DateTime? keepOpenDate = null;
                // Keeps the value 3 unless a pregnancy check event sets it.
                int preg = 3;
                // For each event type, a later event in the returned order overwrites an earlier
                // one. The dates are therefore the most recent only if the service returns events
                // oldest first.
                foreach (var calendarEvent in ServiceManager.CalendarService.GetCalendarEvents(cow.AnimalID, true))
                {
                    switch (calendarEvent)
                    {
                        case CalvingEvent evt:
                            calvingDate = evt.Timestamp;
                            break;
                        case InseminationEvent evt:
                            insemDate = evt.Timestamp;
                            break;
                        case DryoffEvent evt:
                            dryoffDate = evt.Timestamp;
                            break;
                        case HeatEvent evt:
                            heatDate = evt.Timestamp;
                            break;
                        case PregnancyCheckEvent evt:
                            preg = PregnancyCheckResultToInt(evt.PregnancyCheckResult);
                            pregDate = evt.Timestamp;
                            break;
                        case KeepOpenEvent evt:
                            keepOpenDate = evt.Timestamp;
                            break;

                        // Other event types are skipped; here continue has the same effect as
                        // break, moving on to the next event.
                        default:
                            continue;
                    }
                }
                AdisEvent e = def.CreateAdisEvent();
                e.SetData(DdiConstant.CowNumber, cow.UserNumber);
                // A cow without a first responder makes this call throw, whereas the second
                // responder is optional and is written only when present.
                e.SetData(DdiConstant.ResponderNumber, cow.GetResponder(0).ToString());
                e.SetData(DdiConstant.GroupNumber, animalGroupNumbers[cow.AnimalID]);
                e.SetData(DdiConstant.LifeNumber, cow.LifeNumber);
                e.SetData(DdiConstant.Birthdate, birthDate);
                e.SetData(DdiConstant.CalvingDate, calvingDate);
                e.SetData(DdiConstant.InseminationDate, insemDate);
                e.SetData(DdiConstant.DryOffDate, dryoffDate);
                e.SetData(DdiConstant.HeatDate, heatDate);
                e.SetData(DdiConstant.LactationNumber, lactationNumber);
                e.SetData(DdiConstant.PregnancyState, preg);
                e.SetData(DdiConstant.PregnancyCheckDate, pregDate);
                e.SetData(DdiConstant.KeepOpenDate, keepOpenDate);
                Responder responder = cow.GetResponder(1);
                if (responder != null)
                    e.SetData(DdiConstant.Responder2Option, responder.ToString());
                // FeedPlanId stays unset for animals in no plan.
                if (LicenseManager.HasFeeding && animalFeedPlans.TryGetValue(cow.AnimalID, out int planId))
                {
                    e.SetData(DdiConstant.FeedPlanId, planId);
                }
                adisFile.AddEvent(e);
                // Progress counts cows written so far, starting at 1.
                CurrentState.SetProgress(++progress);
            }
        }

        void WriteFeeding(IAdisFile adisFile, List<Cow> cows)
        {
            AdisDefinition def = AdisHelper.CreateFeedingDefinition();
            adisFile.AddDefinition(def);
            CurrentState.SetState(State.WriteFeed);
            int progress = 0;
            foreach (Cow cow in cows)
            {
                // A cow without feed settings writes no rows but still advances the progress
                // count.
                var settings = ServiceManager.FeedSettingsService.GetAnimalFeedSettings(cow.AnimalID);
                if (settings != null)
                {
                    // One line a feed type: its total over the locations, and the parlour's part of it, as the
                    // reader takes them apart again.
                    foreach (var feedType in settings.FixedAmounts.Keys.Select(key => key.Item2).Distinct())
                    {
                        float feedInParlour = 0;
                        // FixedAmounts is keyed by (location, feed type). Summing every location's
                        // grams for this type and dividing by 1000 gives kilograms: 2500 g in the
                        // parlour plus 1500 g at another location writes FeedTotal 4.0.
                        float feed = settings.FixedAmounts.Where(pair => pair.Key.Item2.Equals(feedType)).Sum(pair => pair.Value) / 1000.0f; // from gram to kg
                        // The parlour share is looked up only with the HasFeedInParlour license;
                        // without it, FeedParlorTotal is written as 0. In the example above it
                        // would be 2.5.
                        if (LicenseManager.HasFeedInParlour && settings.FixedAmounts.TryGetValue(Tuple.Create(com.obrovan.agri.feeding.FeedingLocationCategory.MILK_PARLOUR, feedType), out int parlour))
                            feedInParlour = parlour / 1000.0f;
                        AdisEvent e = def.CreateAdisEvent();
                        e.SetData(DdiConstant.CowNumber, cow.UserNumber);
                        e.SetData(DdiConstant.FeedTypeNumber, feedType.Number);
                        e.SetData(DdiConstant.FeedTotal, feed);
                        e.SetData(DdiConstant.FeedParlorTotal, feedInParlour);
                        adisFile.AddEvent(e);
                    }
                }
                CurrentState.SetProgress(++progress);
            }
        }

        protected override void Finalize(IAdisFile adisFile, string filepath)
        {
            adisFile.WriteToFile(filepath);
        }
    }
}
