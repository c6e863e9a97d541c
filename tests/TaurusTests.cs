/*
 * Runs TaurusLibrary's import and export jobs against the unit of the shared UnitFixture. It
 * checks the calls the unit recorded and the lines of the files written beside the test assembly.
 * xUnit builds a new TaurusTests for each test, so every test gets its own ServiceManager,
 * LicenseManager and RecordingState, and _firstCall marks where its calls begin on the shared
 * unit. Cows() reads the herd again for each job, and Local, Stamp, Day and Time build the
 * expected text the way the writers format times.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Adis;
using com.obrovan.agri.services.livestock;
using TaurusLibrary;
using TaurusLibrary.Adis;
using TaurusLibrary.Csv;
using TaurusLibrary.Domain;
using TaurusLibrary.IxleRa;
using Xunit;

namespace Tests
{
    /// <summary>Records what a job reports, as the programs' state displays do.</summary>
    public class RecordingState : ITaurusState
    {
        /// <summary>
        /// Every state a job reports is appended, so tests can check it with Contains, Single or
        /// Last.
        /// </summary>
        public List<State> States { get; } = new List<State>();
        public int Maximum { get; private set; }
        public int Progress { get; private set; }

        public void SetState(State state) => States.Add(state);
        /// <summary>
        /// Only the last maximum and the last position are kept.
        /// </summary>
        public void InitializeProcessCounter(int maxValue) => Maximum = maxValue;
        public void SetProgress(int position) => Progress = position;
    }

    /// <summary>
    /// TaurusLibrary's jobs, each begun behind the licence checks the way CommandExecutor joins them,
    /// with a real ServiceManager and LicenseManager on the unit stand-in.
    /// </summary>
    public class TaurusTests : IClassFixture<UnitFixture>, IDisposable
    {
        private readonly UnitFixture _unit;
        private readonly ServiceManager _services;
        private readonly LicenseManager _licences;
        private readonly RecordingState _state = new RecordingState();
        /// <summary>
        /// The number of recorded calls when this test began. The unit is shared by the whole
        /// class, so earlier tests' calls come before this point.
        /// </summary>
        private readonly int _firstCall;

        public TaurusTests(UnitFixture unit)
        {
            _unit = unit;
            _services = new ServiceManager { DWebChannel = unit.Connect() };
            _licences = new LicenseManager(_services);
            _firstCall = unit.Unit.Calls.Count;
        }

        public void Dispose()
        {
            // Disposes the ServiceManager built in the constructor, once per test.
            _services.Dispose();
        }

        /// <summary>
        /// A new list on each read, holding only the calls made since this test's constructor ran.
        /// </summary>
        private List<string> Calls => _unit.Unit.Calls.Skip(_firstCall).ToList();

        /// <summary>
        /// True when some single call starts with prefix and contains every part. With no parts,
        /// the prefix alone decides.
        /// </summary>
        private bool Called(string prefix, params string[] parts) =>
            Calls.Any(c => c.StartsWith(prefix) && parts.All(c.Contains));

        /// <summary>
        /// Files are read and written in the test assembly's base directory, where the jobs are
        /// pointed.
        /// </summary>
        private static string PathOf(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

        /// <summary>
        /// A new CowInfoProcessor builds the list on each call.
        /// </summary>
        private List<Cow> Cows() => new CowInfoProcessor(_services, _licences, _state).BuildCowList();

        private static string[] Lines(string file) => File.ReadAllLines(PathOf(file));

        /// <summary>A time of the sample data, given in UTC, as the converters hand it to the writers: local.</summary>
        private static DateTime Local(int day, int hour) => new DateTime(2026, 12, day, hour, 0, 0, DateTimeKind.Utc).ToLocalTime();

        /// <summary>
        /// The format gives the date, a literal T and the 24-hour time, so 06:05 on the 17th is
        /// written ending in "17T06:05".
        /// </summary>
        private static string Stamp(DateTime time) => time.ToString("yyyyMMdd'T'HH':'mm", CultureInfo.InvariantCulture);

        private static string Day(DateTime time) => time.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

        /// <summary>A time as attentions.csv writes it: H[H]mm as a number.</summary>
        private static int Time(DateTime time) => time.Hour * 100 + time.Minute;

        /// <summary>
        /// Lines of an ADIS file as the reader takes it. Tests below copy single lines out of it by
        /// index, so the order of the lines matters.
        /// </summary>
        private static readonly string[] MsFile =
        {
            "DH201861000000000800020168508000201681240",
            "VH201861DD      STK 2.2 HERDPROG                ",
            "DN201862002018980100020189606000201812150002018500600020185115000201695080",
            "VU2018621     31003           ?????????????????????????????",
            "VU2018622??????1007                7???????????????20240301",
            "VC2018623     21002               221022           ????????",
            "VN2018621     11001           ?????????????????????????????",
            "VU2018620     91009           ?????????????????????????????",
            "DN20186300201896060002018121500020006404000201695080002000420800020174308000900058020",
            "VN201863     11001              2202203012025021520261201 2",
            "VN201863     51005              120240101??????????????????",
            "VN201863     8???????????????   1??????????????????????????",
            "RN201863002018960600020181215000200042080002016950800020006404000900058020",
            "ZN",
        };

        [Fact]
        public void ReadsMsFileAndWritesPrcFile()
        {
            // Writing the file anew also gives it a current modification time, which the next test
            // shows the reader checks.
            File.WriteAllLines(PathOf("tau_ms.2"), MsFile);
            var reader = new AdisMsReader(_services, _licences, _state);

            Assert.True(reader.Import(PathOf("tau_ms.2"), Cows()));
            // synchronisation: departure of cow 3, a new cow 7, cow 2 renumbered to 22; the normal line and the
            // one of code 0 are none
            Assert.True(Called("livestock.remove_animal [103]"));
            // Called needs one call holding every fragment, so the number, responder and group
            // must all come in the same add_animal call.
            Assert.True(Called("livestock.add_animal", "\"number\":7,", "\"responder_1\":\"1007\"", "\"group_id\":3,"));
            Assert.True(Called("livestock.modify_animal", "\"id\":102,", "\"number\":22,", "\"responder_1\":\"1022\""));
            Assert.False(Called("livestock.remove_animal [101]"));
            // cows: cow 1 moves to group 2 and gets its heat date, cow 5 is new, cow 8 has no responder
            Assert.True(Called("livestock.modify_animal", "\"id\":101,", "\"group_id\":2,"));
            // The heat time is built as local noon, converted to UTC and formatted with "s", so
            // the check holds in whatever time zone the tests run.
            Assert.True(Called("calendar.add_calendar_event", "\"HeatEvent\"", "\"animal_id\":101,",
                new DateTime(2026, 12, 1, 12, 0, 0).ToUniversalTime().ToString("s", CultureInfo.InvariantCulture)));
            Assert.True(Called("livestock.add_animal", "\"number\":5,", "\"responder_1\":\"1005\"", "\"group_id\":1,"));
            Assert.False(Called("livestock.add_animal", "\"number\":8,"));
            Assert.Contains(State.ReadSynchronization, _state.States);

            // The writer receives the reader's RequestedEvents and false. The full export further
            // down passes true and an empty request list instead.
            var writer = new AdisPrcWriter(_services, _licences, _state, false, reader.RequestedEvents);
            // Cows() is read again after the import, so the export works on the changed herd.
            Assert.True(writer.Export(PathOf("tau_prc.2"), Cows()));
            var prc = Lines("tau_prc.2");
            Assert.StartsWith("DH201861", prc[0]);
            Assert.Contains("OBROVAN", prc[1]);
            Assert.Equal("DN201863002018960600020181215000200042080002016950800020006404000900058020", prc[2]);
            Assert.Equal("VN201863     11001           2025021520220301   1??", prc[3]);
            Assert.Equal("VN201863     31003           2024112020190110   2??", prc[5]);
            Assert.Equal("ZN", prc.Last());
        }

        [Fact]
        public void MsFileThatIsOldOrMissingIsNotRead()
        {
            File.WriteAllLines(PathOf("tau_ms.2"), MsFile);
            // A last write five days before now is old enough to be refused with OldImportFile.
            File.SetLastWriteTime(PathOf("tau_ms.2"), DateTime.Now.AddDays(-5));
            Assert.False(new AdisMsReader(_services, _licences, _state).Import(PathOf("tau_ms.2"), Cows()));
            Assert.Contains(State.OldImportFile, _state.States);

            // With the file deleted, the same call reports NoImportFile. Neither refusal leads to
            // any modify_animal call.
            File.Delete(PathOf("tau_ms.2"));
            Assert.False(new AdisMsReader(_services, _licences, _state).Import(PathOf("tau_ms.2"), Cows()));
            Assert.Contains(State.NoImportFile, _state.States);
            Assert.False(Called("livestock.modify_animal"));
        }

        [Fact]
        public void MsFileWithAnEarlierHeatReplacesTheUnitsLaterHeat()
        {
            // cow 1's heat of 2025-04-20 gives way to the file's 2025-04-01, on a unit of its own that keeps the removal
            File.WriteAllLines(PathOf("tau_ms.2"), new[] { MsFile[0], MsFile[1], MsFile[8], "VN201863     11001              2202203012025021520250401 2", "ZN" });
            using (var unit = new UnitFixture())
            using (var services = new ServiceManager { DWebChannel = unit.Connect() })
            {
                var licences = new LicenseManager(services);
                var reader = new AdisMsReader(services, licences, _state);
                // Import runs on a task so that a hang makes Wait return false after 20 seconds
                // instead of blocking the test.
                var import = Task.Run(() => reader.Import(PathOf("tau_ms.2"), new CowInfoProcessor(services, licences, _state).BuildCowList()));

                Assert.True(import.Wait(20000) && import.Result);
                // Exactly one calendar removal may be recorded on this unit, the one for event 5.
                Assert.Equal(new[] { "calendar.remove_calendar_event [5]" }, unit.Unit.Calls.Where(c => c.StartsWith("calendar.remove")));
                Assert.Contains(unit.Unit.Calls, c => c.StartsWith("calendar.add_calendar_event") && c.Contains("\"HeatEvent\"")
                    && c.Contains(new DateTime(2025, 4, 1, 12, 0, 0).ToUniversalTime().ToString("s", CultureInfo.InvariantCulture)));
            }
        }

        [Fact]
        public void ReadsFeedOfMsFile()
        {
            File.WriteAllLines(PathOf("feed.2"), new[]
            {
                "DN201865002018960600020185901000201828063002018540630020183106300201856083",
                "VN201865     11  4500     0     0       0",
                "VN201865     23  2250     0     0       0",
                "VN201865     12 43500     0     0       0",
                "ZN",
            });
            // The feed reader takes an opened AdisFile rather than a path, so the file is opened
            // here first.
            var file = new AdisFile();
            file.Open(PathOf("feed.2"));

            new AdisMsReaderFeed(_services, _licences, _state).ReadFeedInformation(file);

            // cow 1 has settings and feed type 1: they are modified; cow 2 gets new settings and the new feed type 3
            Assert.True(Called("animalfeedsettings.modify_animal_feed_settings", "\"animal_id\":101,", "\"amount\":4500"));
            Assert.True(Called("feedtype.add_feed_type", "\"number\":3,"));
            Assert.True(Called("animalfeedsettings.add_animal_feed_settings", "\"animal_id\":102,", "\"amount\":2250"));
            // 43.5 kg is more than a cow eats: the line is refused
            Assert.False(Called("animalfeedsettings", "43500"));
        }

        [Fact]
        public void WritesMsFile()
        {
            Assert.True(new AdisMsWriter(_services, _licences, _state).Export(PathOf("tau_ms.2"), Cows()));

            var ms = Lines("tau_ms.2");
            Assert.Contains("STK 2.0", ms[1]);
            // Cow records are picked out by their "VN201863" prefix. Three are expected, one for
            // each cow the unit holds.
            var cows = ms.Where(l => l.StartsWith("VN201863")).ToList();
            Assert.Equal(3, cows.Count);
            // cow 1: pregnant (1) since its check of 2025-06-01, lactation 2; cow 2 keeps its second responder
            Assert.Equal("VN201863     11001           ???????????????   1????NL100000001    2022030120250215????????????????20250420 2120250601????????",
                cows[0]);
            Assert.Contains("2002", cows[1]);
        }

        [Fact]
        public void WritesDumpAndFullPrcFile()
        {
            Assert.True(new AdisDumpWriter(_services, _licences, _state).Export(PathOf("DUMP_PRC.2"), new List<Cow>()));
            Assert.True(new AdisPrcWriter(_services, _licences, _state, true, new List<AdisRequest>()).Export(PathOf("tau_prc.2"), Cows()));

            var dump = Lines("DUMP_PRC.2");
            // Math.Min keeps Substring from throwing on "ZN", which is shorter than eight
            // characters. The dump receives an empty cow list and still writes all these record
            // starts.
            Assert.Equal(new[] { "DH201861", "VH201861", "DN201862", "VN201862", "DN201863", "VN201863", "ZN" }, dump.Select(l => l.Substring(0, Math.Min(8, l.Length))));
            var prc = Lines("tau_prc.2");
            Assert.Equal(3, prc.Count(l => l.StartsWith("VN201863")));
            Assert.Contains(prc, l => l.StartsWith("VN201863     11001") && l.Contains("20250420"));
            // weights are asked for, and the unit keeps none: the definition without lines
            Assert.Equal("DN20186700201896060002002730800020159506000200278040", prc[prc.Length - 2]);
        }

        [Fact]
        public void ImportsAnimalsCsvAndWritesResponders()
        {
            File.WriteAllLines(PathOf("animals.csv"), new[]
            {
                "animal_number,obrovan_tag_number,group_number",
                "1,1001,2,20220301,20250215,,,,2,,",
                "2,1002,1,20210505,20251001,,,,1,,,2002",
                "4,1004,1,20240101,,,,,,,",
                "5,10A5,1,20240101,,,,,,,",
                ",1009,1,20240101,,,,,,,",
            });
            var cows = Cows();
            // The log may not exist yet. Its length before the import is the offset from which
            // this import's own log text is read below.
            var logged = File.Exists(PathOf(Logger.OutFileLog)) ? File.ReadAllText(PathOf(Logger.OutFileLog)).Length : 0;

            Assert.True(new CsvAnimalReader(_services, _licences, _state).Import(PathOf("animals.csv"), cows));
            var log = File.ReadAllText(PathOf(Logger.OutFileLog)).Substring(logged);
            Assert.True(Called("livestock.modify_animal", "\"id\":101,", "\"group_id\":2,"));
            Assert.True(Called("livestock.add_animal", "\"number\":4,", "\"responder_1\":\"1004\""));
            // the line with the bad responder is refused; cow 3 is not in the file and goes
            Assert.False(Called("livestock.add_animal", "\"number\":5,"));
            Assert.True(Called("livestock.remove_animal [103]"));
            Assert.False(Called("livestock.remove_animal [102]"));
            Assert.Contains("10A5", log);
            // a line without a cow number is an invalid cow, not a line that could not be read
            Assert.False(Called("livestock.add_animal", "\"responder_1\":\"1009\""));
            Assert.Contains("Cow has invalid number -1", log);

            Assert.True(new CsvResponderWriter(_services, _licences, _state).Export(PathOf("responders.csv"), cows));
            // The writer gets the cows list read before the import. That is why cow 3, which the
            // import removed, still appears and cow 4, which it added, does not.
            Assert.Equal(new[] { "1001,1,?,?", "1002,2,?,?", "1003,3,?,?" }, Lines("responders.csv"));
        }

        [Fact]
        public void WritesAttentions()
        {
            Assert.True(new CsvAttentionWriter(_services, _licences, _state, true).Export(PathOf("attentions.csv"), Cows()));
            // cow 1 is in heat and pregnant: an optimum from 5 to 17 hours after but no insemination period;
            // cow 3 has a health attention
            DateTime heat = Local(17, 3), health = Local(16, 20);
            Assert.Equal(new[]
            {
                "animal_number,attention_date,attention_time,attention_type,start_date_optimum,start_time_optimum,end_date_optimum,end_time_optimum,in_insemination_period",
                $"1,{Day(heat)},{Time(heat)},306,{Day(heat.AddHours(5))},{Time(heat.AddHours(5))},{Day(heat.AddHours(17))},{Time(heat.AddHours(17))},0",
                $"3,{Day(health)},{Time(health)},800,,,,,",
            }, Lines("attentions.csv"));
        }

        [Fact]
        public void WritesActivity()
        {
            Assert.True(new CsvActivityWriter(_services, _licences, _state).Export(PathOf("activity.csv"), Cows()));
            // realtime activity, then the two-hourly readings, each oldest first and stamped with the newest
            Assert.Equal(new[]
            {
                $"A,1,1001,{Stamp(Local(17, 6))},3.5,2.5,1.5,",
                $"A,1,1001,{Stamp(Local(17, 8))},2.5,1.5,0.5,",
            }, Lines("activity.csv"));
        }

        [Fact]
        public void WritesEatingAndRumination()
        {
            Assert.True(new CsvEatingWriter(_services, _licences, _state).Export(PathOf("eating.csv"), Cows()));
            // The lines are stamped with the local day of the sample's midnight in UTC, so in
            // zones west of UTC, Day gives the day before.
            Assert.Equal(new[] { $"E,1,{Day(Local(17, 0))},16200", $"E,2,{Day(Local(17, 0))},14400" }, Lines("eating.csv"));

            Assert.True(new CsvRuminationWriter(_services, _licences, _state).Export(PathOf("rumination.csv"), Cows()));
            Assert.Equal(new[] { $"R,1,{Day(Local(17, 0))},35" }, Lines("rumination.csv"));
        }

        [Fact]
        public void WritesMilkingsInMetricAndImperialUnits()
        {
            // The two false arguments give metric values, and the two true ones below give the
            // imperial figures for the same milking.
            Assert.True(new CsvMilkingWriter(_services, _licences, _state, false, false).Export(PathOf("milking.csv"), Cows()));
            Assert.Equal($"M,1,{Stamp(Local(16, 5))},12.5,38.0,3.50,1.79,3", Lines("milking.csv")[0]);

            Assert.True(new CsvMilkingWriter(_services, _licences, _state, true, true).Export(PathOf("milking.csv"), Cows()));
            var imperial = Lines("milking.csv");
            Assert.Equal($"M,1,{Stamp(Local(16, 5))},27.6,100.4,7.72,3.94,3", imperial[0]);
            Assert.Equal(3, imperial.Length);

            // a decimal comma where the program runs does not reach the file
            var culture = CultureInfo.CurrentCulture;
            // The culture is put back in finally, so later code on this thread formats as before
            // even if the export throws.
            CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                Assert.True(new CsvMilkingWriter(_services, _licences, _state, false, false).Export(PathOf("milking.csv"), Cows()));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal($"M,1,{Stamp(Local(16, 5))},12.5,38.0,3.50,1.79,3", Lines("milking.csv")[0]);
        }

        [Fact]
        public void ExportsAnimalsCsv()
        {
            Assert.True(new CsvAnimalWriter(_services, _licences, _state).Export(PathOf("animals.csv"), Cows()));
            // Unlike the imported file, the exported animals.csv starts with no header line.
            Assert.Equal(new[]
            {
                "1,1001,1,20220301,20250215,20250420,,,2,1,20250601,,NL100000001,",
                "2,1002,1,20210505,20251001,,,,1,,,2002,NL100000002,",
                "3,1003,2,20190110,20241120,,,,3,,,,NL100000003,",
            }, Lines("animals.csv"));
        }

        [Fact]
        public void ImportsExternalList()
        {
            // Letters are read regardless of case: "a,15948" joins "A,3" in the same add call.
            File.WriteAllLines(PathOf("list.txt"), new[] { "A,3", "a,15948", "R,2", "U,7" });

            Assert.True(new CsvExternalListUpdater(_services, _licences, _state, 4).Import(PathOf("list.txt"), new List<Cow>()));
            // The recorded order is add, set, remove, not the order of the file, and every call
            // carries the list 4 given to the constructor. The cow list passed in is empty.
            Assert.Equal(new[] { "animallist.add_animals [4,[3,15948]]", "animallist.set_animals [4,[7]]", "animallist.remove_animals [4,[2]]" },
                Calls.Where(c => c.StartsWith("animallist")));
        }

        [Fact]
        public void ExchangesWithDelPro()
        {
            // The DelPro directory holds ISO32.exe; DeLavalHelper starts it by name, which Mono finds on the PATH.
            var directory = Directory.CreateDirectory(PathOf("delpro")).FullName;
            // true lets copies left by an earlier run be overwritten.
            foreach (var file in new[] { "ISO32.exe", "ISO32.json", "Adis.dll", "Newtonsoft.Json.dll" })
            {
                File.Copy(PathOf(file), Path.Combine(directory, file), true);
            }
            // Prepending the directory puts it ahead of every other PATH entry, so the program's
            // name is found there first.
            Environment.SetEnvironmentVariable("PATH", directory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            var options = new IxleRaWriter.DelProSeparationOptions { Separate = true };
            Assert.True(options.Validate());

            // The exchange file is written into the same directory the helper runs in, and the
            // reader then takes delpro.out from there.
            Assert.True(new IxleRaWriter(_services, _licences, _state, true, options).Export(Path.Combine(directory, "delpro.in"), new List<Cow>()));
            // cow 3 goes to the health area; cow 1 is in heat but pregnant, and stays
            Assert.Contains("VN000000     3 1", Lines("delpro/delpro.in"));
            Assert.DoesNotContain(Lines("delpro/delpro.in"), l => l.StartsWith("VN000000     1"));
            // Deleting the old output first means a file left by an earlier run cannot be read in
            // place of the one the helper writes now.
            File.Delete(Path.Combine(directory, "delpro.out"));
            DeLavalHelper.ExecuteDeLaval(directory);

            Assert.True(new DeLavalReader(_services, _licences, _state, true).Import(Path.Combine(directory, "delpro.out"), Cows()));
            Assert.True(Called("livestock.add_animal", "\"number\":6,", "\"responder_1\":\"1006\"", "\"group_id\":2,"));
            Assert.True(Called("calendar.add_calendar_event", "\"PregnancyCheckEvent\"", "\"animal_id\":101,", "\"pregnancy_check_result\":1"));
            Assert.True(Called("livestock.remove_animal [103]"));
        }

        [Fact]
        public void DelProFileMissingMostCowsIsRefused()
        {
            // One cow line against the unit's three is what the reader refuses here: it reports
            // Failed last and removes no cow.
            File.WriteAllLines(PathOf("delpro.out"), new[] { "DN000000003000010600030393115000300003030", "VN000000     11001           1", "ZN" });

            Assert.False(new DeLavalReader(_services, _licences, _state, false).Import(PathOf("delpro.out"), Cows()));
            Assert.Equal(State.Failed, _state.States.Last());
            Assert.False(Called("livestock.remove_animal"));
        }

        [Fact]
        public void MovesFirstResponderToSecond()
        {
            new ResponderMover(_services, _state).MoveResponders(Cows());

            var moved = Calls.Where(c => c.StartsWith("livestock.modify_animal")).ToList();
            Assert.Equal(3, moved.Count);
            // moved[0] is the call for cow 1, whose responder 1001 moves to the second responder
            // and leaves the first null.
            Assert.Contains("\"responder_1\":null,\"responder_2\":\"1001\"", moved[0]);
        }

        [Fact]
        public void LicenceManagerSeesTheRefusalAndTheJobsStop()
        {
            // The unit grants none of the licences, so each flag reads false.
            Assert.False(_licences.HasTaurus);
            Assert.False(_licences.HasDeLaval);
            Assert.False(_licences.HasExternalList);
            Assert.False(_licences.HasFeeding);
            Assert.False(_licences.HasMilking);
            Assert.False(_licences.HasFeedInParlour);
            Assert.False(_licences.IsGea);
            _licences.TrySetGea("not the code");
            Assert.False(_licences.HasGeaCode);

            var parser = new CommandLineParser(_licences);
            var executor = new CommandExecutor(_services, _licences, parser, _state);
            var jobs = new Action[] { executor.ExecuteMs, executor.WriteMs, executor.ExecuteCsv, executor.WriteCsv, executor.ExecuteDeLaval, executor.ExecuteExternalList };
            foreach (var job in jobs)
            {
                // Clearing the states before each job lets Single prove that the job reported
                // MissingLicenses and nothing else.
                _state.States.Clear();
                job();
                Assert.Equal(State.MissingLicenses, _state.States.Single());
            }
            Assert.False(Called("livestock.modify_animal"));
        }
    }
}
