/*
 * Starts TauproForm with a command line on an STA thread of its own and follows the text of its
 * private labelFound label until a given status appears, then closes the form. The tests check
 * that sequence of status texts and whether the form was visible. One test runs a job through the
 * Taupro.Taurus component directly, and another uses KeptSettings to start the form from settings
 * saved in the registry instead of the command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Taurus;
using Xunit;

namespace Tests
{
    /// <summary>The Windows Forms program, started with a command line under Xvfb, on the unit stand-in.</summary>
    public class TauproFormTests : IClassFixture<UnitFixture>
    {
        private readonly UnitFixture _unit;

        public TauproFormTests(UnitFixture unit)
        {
            _unit = unit;
        }

        /// <summary>Runs the form on a thread of its own until its status shows the given text, then closes it.</summary>
        private static (List<string> Status, bool Visible) RunForm(string[] args, string until)
        {
            var status = new List<string>();
            TauproForm form = null;
            var created = new ManualResetEventSlim();
            // Application.Run blocks while the form is open, so the form runs on a separate thread
            // and the test reaches it only through Invoke.
            var thread = new Thread(() =>
            {
                form = new TauproForm(args);
                var label = (Label)typeof(TauproForm).GetField("labelFound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // TextChanged is raised on the form's thread while the test thread reads the list,
                // so both sides lock it.
                label.TextChanged += (s, e) => { lock (status) status.Add(label.Text); };
                form.Shown += (s, e) => created.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            created.Wait(10000);
            // On timeout RunForm carries on and returns what it recorded, and the caller's
            // assertions then fail.
            UnitFixture.WaitFor(() => { lock (status) return status.Contains(until); }, 10000);
            // Visible is read before Close, because a closed form reports false in every case.
            var visible = (bool)form.Invoke(new Func<bool>(() => form.Visible));
            form.Invoke(new Action(form.Close));
            thread.Join(10000);
            lock (status) return (status.ToList(), visible);
        }

        private string[] Login => new[] { "/url", _unit.Unit.Url.ToString(), "/user", "admin", "/password", "secret" };

        [Fact]
        public void FormConnectsAndStopsAtTheLicenceCheck()
        {
            var (status, visible) = RunForm(Login.Concat(new[] { "/csv" }).ToArray(), "No API location license");

            Assert.True(visible);
            // Exactly these two texts are expected, in this order, so any extra status in between
            // fails the test.
            Assert.Equal(new[] { "Device found", "No API location license" }, status);
        }

        [Fact]
        public void ComponentRunsAJobAgainOnceTheLastHasEnded()
        {
            // moving responders is the one job without a licence check of the program's own
            TaurusLibrary.ServiceManager.Current.DWebChannel = _unit.Connect();
            var taurus = new Taupro.Taurus(new System.ComponentModel.Container());
            var moved = _unit.Unit.Calls.Count(c => c.StartsWith("livestock.modify_animal"));

            taurus.ExecuteMoveResponder();
            Assert.True(UnitFixture.WaitFor(() => !taurus.IsRunning, 10000));
            taurus.ExecuteMoveResponder();
            Assert.True(UnitFixture.WaitFor(() => !taurus.IsRunning, 10000));
            // Each run modifies the unit's three animals once, so two runs add 6 modify_animal
            // calls to the count taken before them.
            Assert.Equal(moved + 6, _unit.Unit.Calls.Count(c => c.StartsWith("livestock.modify_animal")));
        }

        [Fact]
        public void HiddenFormShowsNoWindow()
        {
            var (status, visible) = RunForm(Login.Concat(new[] { "/hide" }).ToArray(), "No API location license");

            Assert.False(visible);
            Assert.Contains("Device found", status);
        }

        [Fact]
        public void FormWithoutUrlConnectsToTheSavedUnit()
        {
            using (new KeptSettings())
            {
                using (var taurus = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    taurus.SetValue("url", _unit.Unit.Url.ToString());
                    taurus.SetValue("username", "admin");
                    taurus.SetValue("password", "secret");
                    taurus.SetValue("useDiscovery", "False");
                }

                // With no arguments, the form must still report Device found, using the url and
                // login written above with useDiscovery set to False.
                var (status, _) = RunForm(new string[0], "No API location license");

                Assert.Contains("Device found", status);
            }
        }
    }
}
