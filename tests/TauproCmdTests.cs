/*
 * Runs the console program's Taurus class with a given command line. It checks the text written to
 * the console and the calls that reach the shared UnitFixture's unit.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The console program, run from its start with a command line, on the unit stand-in.</summary>
    public class TauproCmdTests : IClassFixture<UnitFixture>
    {
        private readonly UnitFixture _unit;

        public TauproCmdTests(UnitFixture unit)
        {
            _unit = unit;
        }

        /// <summary>
        /// Console.Out is swapped for a StringWriter during the run and put back in finally, so
        /// later code writes to the real console again. An exception's message is added to the
        /// captured text, so assertions can see it.
        /// </summary>
        private static string Run(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                new TauproCmd.Taurus(args).Run();
            }
            catch (Exception e)
            {
                output.WriteLine(e.Message);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void JobStopsAtTheProgramsLicenceCheck()
        {
            // Calls already recorded by earlier tests on the shared unit are skipped below, so
            // only this run's calls are checked.
            var calls = _unit.Unit.Calls.Count;
            var output = Run("/url", _unit.Unit.Url.ToString(), "/user", "admin", "/password", "secret", "/csv");

            Assert.Contains("Connected.", output);
            Assert.Contains("WARN: No API location license", output);
            Assert.DoesNotContain("Done.", output);
            Assert.Null(TaurusLibrary.ServiceManager.Current.DWebChannel);
            Assert.DoesNotContain(_unit.Unit.Calls.Skip(calls), c => c.Contains(".get_groups") || c.Contains(".modify_") || c.Contains(".add_") || c.Contains(".remove_"));
        }

        [Fact]
        public void HelpListsTheFlagsAndNoUnitMeansNoConnection()
        {
            // Nothing listens on the free port, so after the help text the output ends with "No
            // connection".
            var output = Run("/help", "/url", $"http://127.0.0.1:{UnitFixture.FreePort()}/", "/user", "admin", "/password", "secret");

            Assert.Contains("/csv: Import animals.csv and export responders.csv", output);
            Assert.Contains("/delpro_directory <directory>", output);
            Assert.EndsWith("No connection" + Environment.NewLine, output);
        }
    }
}
