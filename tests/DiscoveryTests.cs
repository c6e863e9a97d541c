/*
 * Covers UPnP discovery through VelosUPnPService and the settings dialog that lists what it finds.
 * The unit announces itself under the Udn constant, and discovery reports it as a device whose Udn
 * carries a "uuid:" prefix, while Wait looks it up by the bare id. The dialog test runs the
 * Windows Forms program on an STA thread of its own and reaches private members by reflection. It
 * touches the dialog's controls through Invoke and reads back what the dialog saved under the
 * program's key in the current user's registry, which KeptSettings restores afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using com.obrovan.agri.discovery.upnp;
using Microsoft.Win32;
using Taurus;
using Xunit;

namespace Tests
{
    /// <summary>UPnP discovery of the unit stand-in, and the settings dialog that uses it.</summary>
    public class DiscoveryTests
    {
        private const string Udn = "3f1c2a9e-0000-4000-8000-000000000001";

        /// <summary>
        /// Reads a private instance field by name through reflection. A wrong name makes GetField
        /// return null, and the call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void ServiceFindsTheUnitAndTimesOutForAnUnknownOne()
        {
            using (var unit = new UnitFixture())
            using (var discovery = new VelosUPnPService())
            {
                unit.Unit.AnnounceAs(Udn, "Test farm", unit.Unit.Url);
                VelosDevice added = null, removed = null;
                // A device with any other Udn leaves added unchanged, so other devices answering
                // on the network cannot end the wait.
                discovery.VelosDeviceAdded += (s, e) => added = e.VelosDevice.Udn == "uuid:" + Udn ? e.VelosDevice : added;
                discovery.VelosDeviceRemoved += (s, e) => removed = e.VelosDevice.Udn == "uuid:" + Udn ? e.VelosDevice : removed;

                discovery.Start();
                Assert.True(UnitFixture.WaitFor(() => added != null, 5000));
                Assert.Equal("uuid:" + Udn, added.Udn);
                Assert.Equal("Test farm", added.FriendlyName);
                Assert.Equal(unit.Unit.Url, added.PresentationUrl);

                // Wait takes the Udn without its "uuid:" prefix and here returns the device
                // already found.
                Assert.Equal(unit.Unit.Url, discovery.Wait(Udn, TimeSpan.FromSeconds(5)).PresentationUrl);
                using (var other = new VelosUPnPService())
                {
                    // the same unit found by another service is the same device
                    Assert.Equal(added, other.Wait(Udn, TimeSpan.FromSeconds(5)));
                }
                // An unknown Udn, with no third argument, ends in TimeoutException once the
                // one-second limit passes.
                Assert.Throws<TimeoutException>(() => discovery.Wait("11111111-2222-3333-4444-555555555555", TimeSpan.FromSeconds(1)));

                // A unit that stops answering is reported removed.
                unit.Unit.Dispose();
                // The 20000 ms limit is four times the one for finding the unit, which allows for
                // removal being seen well after the unit goes.
                Assert.True(UnitFixture.WaitFor(() => removed != null, 20000));
            }
        }

        [Fact]
        public void WaitBegunWhileAnotherWaitsGoesOnAfterTheOtherEnds()
        {
            using (var unit = new UnitFixture())
            using (var discovery = new VelosUPnPService())
            {
                // With false as the third argument, Wait returns null on timeout instead of
                // throwing, as the null result below shows.
                var first = Task.Run(() => discovery.Wait("11111111-2222-3333-4444-555555555555", TimeSpan.FromSeconds(1), false));
                // The 200 ms pause lets the first Wait be under way before the second one starts.
                Thread.Sleep(200);
                var second = Task.Run(() => discovery.Wait(Udn, TimeSpan.FromSeconds(10)));
                Assert.Null(first.Result);

                // the unit answers only once the first has given up
                unit.Unit.AnnounceAs(Udn, "Test farm", unit.Unit.Url);
                Assert.Equal(unit.Unit.Url, second.Result.PresentationUrl);
            }
        }

        [Fact]
        public void SettingsDialogSavesAManualAndADiscoveredUnitForTheNextStart()
        {
            using (new KeptSettings())
            using (var unit = new UnitFixture())
            {
                unit.Unit.AnnounceAs(Udn, "Test farm", unit.Unit.Url);
                // Discovery is switched off before the first dialog opens. That is why the second
                // dialog still finds the manual item selected, and only its choice of the unit
                // turns discovery back to "True".
                using (var taurus = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    taurus.SetValue("useDiscovery", "False");
                }

                // A manual URL, user and password.
                OnSettingsDialog(control =>
                {
                    control.Url = unit.Unit.Url.ToString();
                    control.UserName = "admin";
                    control.Password = "secret";
                });
                using (var taurus = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    Assert.Equal(unit.Unit.Url.ToString(), taurus.GetValue("url"));
                    Assert.Equal("admin", taurus.GetValue("username"));
                    Assert.Equal("False", taurus.GetValue("useDiscovery"));
                }

                // The discovered unit, online, chosen from the list.
                OnSettingsDialog(control =>
                {
                    var devices = Field<ComboBox>(control, "comboBoxVelosDevices");
                    // The combo box belongs to the dialog's UI thread, so each poll reads its
                    // items through Invoke. The wait ends once the unit is listed as online.
                    Assert.True(UnitFixture.WaitFor(() => (bool)control.Invoke(new Func<bool>(() =>
                        devices.Items.OfType<VelosDeviceItem>().Any(d => d.Udn == "uuid:" + Udn && d.Online))), 5000));
                    control.Invoke(new Action(() =>
                    {
                        // The manual item stays selected while the unit is put before it.
                        Assert.IsType<ManualVelosDeviceItem>(devices.SelectedItem);
                        devices.SelectedItem = devices.Items.OfType<VelosDeviceItem>().First(d => d.Udn == "uuid:" + Udn);
                    }));
                });
                using (var taurus = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    Assert.Equal("True", taurus.GetValue("useDiscovery"));
                    Assert.Equal("uuid:" + Udn, taurus.GetValue("udn"));
                    Assert.Equal("Test farm", taurus.GetValue("friendlyNameUPnP"));
                }
                using (var taurus = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    // saved before the unit got its name and address
                    taurus.SetValue("friendlyNameUPnP", "Old name");
                    taurus.SetValue("url", "http://127.0.0.1:1/");
                }

                // The saved unit, found again, is saved with what it answers now.
                OnSettingsDialog(control =>
                {
                    var devices = Field<ComboBox>(control, "comboBoxVelosDevices");
                    // No change is made in this dialog. Clicking OK after the unit shows as online
                    // is the only step before the registry is checked again.
                    Assert.True(UnitFixture.WaitFor(() => (bool)control.Invoke(new Func<bool>(() =>
                        devices.Items.OfType<VelosDeviceItem>().Any(d => d.Udn == "uuid:" + Udn && d.Online))), 5000));
                });
                using (var taurus = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Obrovan\Taurus"))
                {
                    Assert.Equal("Test farm", taurus.GetValue("friendlyNameUPnP"));
                    Assert.Equal(unit.Unit.Url.ToString(), taurus.GetValue("url"));
                }

                // The next start, without a URL on the command line, finds the unit and connects.
                var calls = unit.Unit.Calls.Count;
                // All three arguments are null, so the URL the component ends up with can only be
                // compared with what the dialogs saved for the unit.
                var connection = new VelosConnection();
                var connected = false;
                connection.OnConnected += c => connected = true;
                connection.Connect(null, null, null);
                Assert.True(UnitFixture.WaitFor(() => connected, 5000));
                Assert.Equal(unit.Unit.Url, connection.DWebChannelComponent.URL);
                connection.Dispose();
            }
        }

        /// <summary>Opens the settings dialog from the form's settings link, lets change its unit control, and clicks OK.</summary>
        private static void OnSettingsDialog(Action<VelosDeviceDiscoveryControl> change)
        {
            TauproForm form = null;
            var shown = new ManualResetEventSlim();
            // Application.Run blocks until the form closes, so the form gets a thread of its own
            // with its message loop. STA is set because Windows Forms needs it.
            var thread = new Thread(() =>
            {
                form = new TauproForm(new[] { "/url", "http://127.0.0.1:1/", "/hide" });
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits at most 10 seconds for Shown before going on.
            shown.Wait(10000);
            // BeginInvoke returns at once, so the test thread is free to look for the dialog while
            // the private link handler runs on the UI thread. The handler receives a null sender
            // and null arguments.
            form.BeginInvoke(new Action(() => typeof(TauproForm).GetMethod("linkLabelSettings_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, null })));

            FormSettings dialog = null;
            // Application.OpenForms is read on the form's thread. Each poll assigns dialog, so it
            // holds the found FormSettings when the wait ends.
            UnitFixture.WaitFor(() => (dialog = (FormSettings)form.Invoke(new Func<FormSettings>(() => Application.OpenForms.OfType<FormSettings>().FirstOrDefault()))) != null, 5000);
            var control = Field<VelosDeviceDiscoveryControl>(dialog, "_discovery");
            // change runs on the test thread. The lambdas that read the combo box wrap that work
            // in Invoke themselves.
            change(control);
            dialog.Invoke(new Action(() => ((Button)dialog.AcceptButton).PerformClick()));

            // The form is closed only after the dialog has left OpenForms. The thread is then
            // joined for up to 10 seconds, so the next call starts on a new form.
            UnitFixture.WaitFor(() => !(bool)form.Invoke(new Func<bool>(() => Application.OpenForms.OfType<FormSettings>().Any())), 5000);
            form.Invoke(new Action(form.Close));
            thread.Join(10000);
        }
    }
}
