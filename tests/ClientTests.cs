using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.agri.activity;
using com.obrovan.agri.animallist;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.plan;
using com.obrovan.agri.identifier;
using com.obrovan.agri.milking;
using com.obrovan.agri.rumination.services.rumination.service;
using com.obrovan.agri.services.activity;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.calendar.service;
using com.obrovan.agri.services.eating.service;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.license;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.services.routing;
using com.obrovan.agri.services.visit;
using com.obrovan.dweb.interfacing;
using Xunit;

namespace Tests
{
    /// <summary>The service clients against the unit stand-in and its sample data.</summary>
    public class ClientTests : IClassFixture<UnitFixture>
    {
        /// <summary>
        /// xUnit builds this fixture once for the class and hands the same instance to every test
        /// object, so its unit's state is shared by all tests here.
        /// </summary>
        private readonly UnitFixture _unit;
        /// <summary>
        /// Set in the constructor, which xUnit runs once per test, so each test talks to the shared
        /// unit over a channel of its own.
        /// </summary>
        private readonly DWebChannel _channel;

        public ClientTests(UnitFixture unit)
        {
            _unit = unit;
            _channel = unit.Connect();
        }

        /// <summary>
        /// A recorded line is module.method, a space, then the arguments as compact JSON, e.g.
        /// livestock.remove_animal [103]. The match is case-sensitive and also sees calls made by
        /// other tests. Version checks, polls, login and logout are never recorded, so they cannot
        /// be checked this way.
        /// </summary>
        private bool Called(string prefix) => _unit.Unit.Calls.Any(c => c.StartsWith(prefix));

        [Fact]
        public void SubscribedServiceReceivesTheUnitsEvents()
        {
            // A unit of its own, whose events no other test has polled yet.
            using (var unit = new UnitFixture())
            using (var locations = new LocationService(unit.Connect()))
            using (var parlour = new MilkparlorIDService(DWebChannel.GetChannel()))
            using (var feed = new FeedService(DWebChannel.GetChannel()))
            {
                LocationChangedEventArgs changed = null;
                PositionResponderEventArgs position = null;
                FeedstartCompletedEventArgs feedStart = null;
                locations.LocationChanged += (s, e) => changed = e;
                parlour.PositionResponderChanged += (s, e) => position = e;
                feed.FeedstartCompleted += (s, e) => feedStart = e;

                // The events reach the handlers through the client's polling, so any of them may
                // still be null when subscribing returns. The test waits for all three before
                // reading one, since a field read on a still-null argument would throw.
                Assert.True(UnitFixture.WaitFor(() => changed != null && position != null && feedStart != null, 5000));
                Assert.Equal(101, feedStart.ID);
                Assert.Equal(LivestockLevel.ANIMAL, feedStart.Level);
                Assert.Equal(LocationAction.ADD, changed.Action);
                Assert.Equal("Pen 3", changed.Location.Name);
                Assert.Equal(3, position.eventUpdate.Position);
                Assert.Equal("1001", position.eventUpdate.Identifier.Value);
            }
        }

        [Fact]
        public void LivestockReadsAndWritesAnimalsAndGroups()
        {
            using (var livestock = new LivestockService(_channel))
            {
                var groups = livestock.GetGroups();
                Assert.Equal(new[] { "Lactating", "Dry" }, groups.Select(g => g.Name));
                // Groups come back in data-file order, so index 1 is "Dry".
                Assert.Equal(1, groups[1].HerdID);
                var animals = livestock.GetAnimals(1, null);
                Assert.Equal(new[] { 1, 2 }, animals.Select(a => a.UserNumber));
                Assert.Equal(1, animals[0].GetGroupID(GroupType.GROUPTYPE_FEEDING));
                Assert.Equal("2002", animals[1].GetResponder(1).Value);
                Assert.Equal(102, livestock.GetAnimalByNumber(2, FIND_BY.FIND_BY_NUMBER).AnimalID);
                Assert.Equal(103, livestock.GetAnimalByResponder(new Responder("1003")).AnimalID);
                Assert.Null(livestock.GetAnimalByNumber(99, FIND_BY.FIND_BY_NUMBER));
                Assert.Equal(3, livestock.GetHerdSummary().NoAnimals);
                Assert.Equal(LivestockLevel.ANIMAL, livestock.GetLivestockLevel(101));

                // The new cow sets no id; the logged call below shows it going out as id -1 with
                // group_id 2.
                var cow = new Cow { UserNumber = 4, GroupID = 2 };
                cow.SetResponder(0, new Responder("1004"));
                Assert.True(livestock.AddAnimal(cow) > 1000);
                livestock.ModifyAnimal(animals[0]);
                livestock.RemoveAnimal(103);
                livestock.AddGroup(new Group { UserNumber = 5, Name = "Heifers" });
            }
            // The prefix pins the start of the serialized Cow: version 8, type name, then the id,
            // -1 for the new animal and 101 for the one read back and modified.
            Assert.True(Called("livestock.add_animal [{\"ob_version\":8,\"ob_type\":\"Cow\",\"id\":-1,\"group_id\":2"));
            Assert.True(Called("livestock.modify_animal [{\"ob_version\":8,\"ob_type\":\"Cow\",\"id\":101,"));
            Assert.True(Called("livestock.remove_animal [103]"));
            Assert.True(Called("livestock.add_group"));
        }

        [Fact]
        public void EqualObjectsReadTwiceHashAlike()
        {
            using (var livestock = new LivestockService(_channel))
            using (var locations = new LocationService(_channel))
            using (var feed = new FeedService(_channel))
            using (var settings = new AnimalFeedSettingsService(_channel))
            {
                // Each read builds a new object from the unit's JSON, so a HashSet holds only one
                // of the pair when the type's Equals and GetHashCode both go by value. If either
                // falls back to reference identity, the set keeps two and the check fails.
                Assert.Single(new HashSet<object> { livestock.GetHerdSummary(), livestock.GetHerdSummary() });
                Assert.Single(new HashSet<object> { locations.GetLocation(10), locations.GetLocation(10) });
                Assert.Single(new HashSet<object> { feed.GetAdministrations(101).Single(), feed.GetAdministrations(101).Single() });
                Assert.Single(new HashSet<object> { settings.GetAnimalFeedSettings(101), settings.GetAnimalFeedSettings(101) });
            }
        }

        [Fact]
        public void CalendarReadsEventsSettingsAndDates()
        {
            using (var calendar = new CalendarService(_channel))
            {
                var events = calendar.GetCalendarEvents(101, false);
                Assert.Equal(new[] { typeof(BirthEvent), typeof(CalvingEvent), typeof(InseminationEvent), typeof(CalvingEvent), typeof(HeatEvent), typeof(PregnancyCheckEvent) },
                    events.Select(e => e.GetType()));
                Assert.Equal("Sire A", ((InseminationEvent)events[2]).Sire);
                Assert.Equal(PregnancyCheckResult.PREGNANT, ((PregnancyCheckEvent)events[5]).PregnancyCheckResult);

                var byCycle = calendar.GetCalendarEventsByCycle(101);
                Assert.Equal(new[] { 0, 1, 2 }, byCycle.Keys.OrderBy(k => k));
                Assert.Equal(3, byCycle[2].Count);

                Assert.Equal(2, calendar.GetLastEventOfType<CalvingEvent>(101, false).CycleNumber);
                // None of the six events read above is a dry-off, so no last one exists.
                Assert.Null(calendar.GetLastEventOfType<DryoffEvent>(101, false));
                Assert.Equal(50, calendar.GetCalendarSettings(101).LactatingVWPDays);
                Assert.Equal("Hoof trimming", calendar.GetCustomEventDefinitions().Single().Description);
                Assert.Equal(ReproductionState.PREGNANT, calendar.GetAnimalStatus(101).ReproductionState);
                Assert.Equal(2, calendar.GetCycleNumber(101));
                // The expected date is built as a UTC instant and turned into local time, so the
                // check passes in any time zone the test machine uses.
                Assert.Equal(new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc).ToLocalTime(), calendar.GetExpectedCalvingDate(101));

                calendar.AddCalendarEvent(new HeatEvent(101, new DateTime(2026, 12, 1, 12, 0, 0), null, null));
            }
            // A new calendar event goes out with id 0, unlike a new Cow, which goes out with -1.
            Assert.True(Called("calendar.add_calendar_event [{\"ob_version\":2,\"ob_type\":\"HeatEvent\",\"id\":0,\"animal_id\":101,"));
        }

        [Fact]
        public void MilkingReadsMilkingsAndMilkData()
        {
            using (var milking = new MilkingService(_channel))
            {
                var milkings = milking.GetMilkingsForAnimalSince(101, new DateTime(2026, 12, 15));
                Assert.Equal(new[] { 12500, 11000 }, milkings.Select(m => m.MilkYield));
                Assert.Equal(new[] { 3, 4 }, milkings.Select(m => m.MilkPlace));
                // the milking's identity goes out again as it came in
                Assert.Contains("\"id\":501,\"sessionid\":7,", Newtonsoft.Json.JsonConvert.SerializeObject(milkings[0]));
                Assert.Equal(23500, milking.GetMilkData(101).DayProduction);
                milking.RemoveMilkings(102);
            }
            Assert.True(Called("milk.remove_milkings [102]"));
        }

        [Fact]
        public void FeedingReadsTypesTotalsStartTimesPlansAndSettings()
        {
            using (var feed = new FeedService(_channel))
            using (var plans = new FeedPlanService(_channel))
            using (var settings = new AnimalFeedSettingsService(_channel))
            {
                Assert.Equal(new[] { "Concentrate", "Protein" }, feed.GetFeedTypes().Select(f => f.Name));
                Assert.Equal("Silo 1", feed.GetFeedContainers().Single().Name);
                Assert.Equal(4500, feed.GetFeedDayTotalsForNumberOfDays(1, 101).Single().FeedTotalFed);
                Assert.Equal(1200, feed.GetFeedIntakeVisitsBelongingToVisit(7).Single().Amount);
                // Only the OTHER category has a start time in the data; the milk parlour gives
                // null rather than a zero TimeSpan.
                Assert.Equal(new TimeSpan(6, 30, 0), feed.GetFeedStartTime(FeedingLocationCategory.OTHER));
                Assert.Null(feed.GetFeedStartTime(FeedingLocationCategory.MILK_PARLOUR));
                Assert.Equal(6, feed.GetDefaultNumberOfCycles());
                Assert.Equal(new[] { 1, 2 }, plans.GetAllFeedPlans().Select(p => p.Number));
                Assert.Equal(new[] { 101, 102 }, plans.GetAnimalIDsOfFeedPlan(1));
                Assert.True(plans.IsMilkParlorFeedingEnabled());
                Assert.Equal(2000, settings.GetAnimalFeedSettings(101).FixedAmounts.Single().Value);

                plans.SetFeedPlanIDForAnimal(103, 2);
                // With no data-file entry, any remove call is answered true.
                Assert.True(settings.RemoveAnimalFeedSettings(103));
                feed.UpdateCurrentFeedTotal(101, 1, FeedingLocationCategory.OTHER, 3000);
            }
            Assert.True(Called("feedplan.set_feed_plan_id_for_animal [103,2]"));
            Assert.True(Called("animalfeedsettings.remove_animal_feed_settings [103]"));
            // The category OTHER goes out as its number, 1, in the third place of the arguments.
            Assert.True(Called("feedadministration.update_current_feed_total [101,1,1,3000]"));
        }

        [Fact]
        public void AttentionReadsAndChecksAttentions()
        {
            using (var attention = new AttentionService(_channel))
            {
                var attentions = attention.GetAttentions(0, AttentionTypes.LACTIVATOR, AttentionState.NOT_CHECKED, null);
                Assert.Equal(102, attentions.Single().AnimalID);
                // This overload with true sends the same arguments as the call above: LACTIVATOR
                // and NOT_CHECKED both go out as 2.
                Assert.Equal(102, attention.GetAttentions((int)AttentionTypes.LACTIVATOR, true).Single().AnimalID);
                attention.setSeen(55);
            }
            // Exactly two such lines, one per call above. This only holds while no other test in
            // the class asks for lactivator attentions.
            Assert.Equal(2, _unit.Unit.Calls.Count(c => c.StartsWith("attention.get_attentions [0,2,2,null]")));
            Assert.True(Called("attention.modify_attention"));
            // Last picks the newest modify_attention line, the one setSeen just caused.
            Assert.Contains("\"checked\":true", _unit.Unit.Calls.Last(c => c.StartsWith("attention.modify_attention")));
        }

        [Fact]
        public void ActivityReadsLactivatorData()
        {
            using (var activity = new ActivityService(_channel))
            {
                var data = activity.GetLactivatorData(101, LactivatorActivityTypes.LEG_REALTIME).Cast<LactivatorActivity>().ToList();
                Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, data.Select(a => a.XFactor));
                Assert.Empty(activity.GetLactivatorData(102, LactivatorActivityTypes.LEG_REALTIME));
                var period = (PeriodActivity)activity.GetActivities(101, TypeActivity.ALL).Single();
                // The four periods' counters are read in order from 1 to 4.
                Assert.Equal(new short[] { 24, 31, 17, 9 }, new[] { 1, 2, 3, 4 }.Select(i => period.GetActivityPeriod(i).PeriodCounter));
            }
        }

        [Fact]
        public void EatingReadsSummariesAndEatingPeriodsFromLabelData()
        {
            using (var eating = new EatingService(_channel))
            {
                Assert.Equal(16200, eating.GetAnimalSummaries(101, DateTime.Today.AddDays(-2), DateTime.Today).Single().Total);
                // The whole two-hour periods of the day in the label's 24 hours: twelve when it was read, in
                // local time, at the start of one, else eleven; the label's quarters hold 2250 seconds of eating.
                var periods = eating.GetEatingPeriods(101);
                var read = new DateTime(2026, 12, 17, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                // Worked example: in UTC+2 the read time is 02:00 local, an even hour on the
                // minute, so 12 periods are expected. In UTC+1 it is 01:00, an odd hour, giving
                // 11. In UTC+5:30 it is 05:30, off the hour, also giving 11.
                Assert.Equal(read.Hour % 2 == 0 && read.Minute == 0 ? 12 : 11, periods.Count);
                Assert.Equal(2250, periods.Sum(p => p.TotalEatingSeconds));
            }
            // The eating periods come from label data asked for with animal 101 and 1.
            Assert.True(Called("labeldata.get_label_data [101,1]"));
        }

        [Fact]
        public void RuminationVisitsAndAnimalListsGoThroughTheUnit()
        {
            using (var rumination = new RuminationService(_channel))
            {
                Assert.Equal(101, rumination.GetAnimalSummaries(101, DateTime.Today, 1).Single().AnimalId);
            }
            using (var visits = new VisitService(_channel))
            {
                Assert.Equal(3, visits.GetVisits(101, null, null).Single().StationID);
            }
            var lists = new AnimalListService(_channel);
            lists.SetAnimals(4, new List<int> { 1, 2 });
            lists.RemoveAnimals(4, new List<int> { 2 });
            // The list argument goes out as a nested JSON array after the list number.
            Assert.True(Called("animallist.set_animals [4,[1,2]]"));
            Assert.True(Called("animallist.remove_animals [4,[2]]"));
        }

        [Fact]
        public void LocationReadsLocationsAndAnimalCounts()
        {
            using (var locations = new LocationService(_channel))
            {
                Assert.Equal(new[] { "Pen 1", "Pen 2" }, locations.GetLocations().Select(l => l.Name));
                Assert.Equal(20, locations.GetLocationByNumber(2).LocationID);
                Assert.Null(locations.GetLocationByNumber(9));
                var counts = locations.GetNumberOfAnimalsOnLocations();
                Assert.Equal(2, counts[10]);
                Assert.Equal(1, counts[20]);
                Assert.True(locations.AddLocation(new Location { Number = 9, Name = "Pen 9" }) > 1000);
            }
        }

        [Fact]
        public void LicenceGivesItsDataAndRefuses()
        {
            using (var licence = new LicenseService(_channel))
            {
                Assert.Equal("Example Farm", licence.Owner.Name);
                Assert.Equal("ABCD-1234", licence.AuthorizationCode);
                Assert.False(licence.HasLicenseForModule("VELOS TAURUS"));
                Assert.False(licence.HasApiLicenseType("LIVESTOCK"));
                Assert.False(licence.HasModuleOption("VELOS_TAURUS_DELPRO"));
                Assert.False(licence.SerialNumber.EndsWith("767"));
                var file = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
                Assert.ThrowsAny<Exception>(() => licence.Register("UNLOCK-1", file));
                Assert.True(Called("license.register [\"UNLOCK-1\",\"AQID\"]"));
            }
        }

        [Fact]
        public void MilkParlourIdUpdatesAPosition()
        {
            using (var parlour = new MilkparlorIDService(_channel))
            {
                parlour.UpdatePosition(4, new Responder("1002"));
            }
            // The module is recorded as "Mpc" with that exact case, and Called matches
            // case-sensitively. The Responder goes out with its own ob_version 1.
            Assert.True(Called("Mpc.update_position [4,{\"ob_version\":1,\"ob_type\":\"Responder\",\"number\":\"1002\"}]"));
        }
    }
}
