/*
 * Fills a device drop-down with controllers reported by a UPnP discovery service, plus one fixed
 * manual-entry item, and copies the chosen item into Udn, FriendlyNameUpnP, Url and UseDiscovery.
 * Add, update and remove events are moved to the UI thread and merged by Udn into existing items.
 * OnLoad seeds the list from the saved properties before the service starts, and disposing the
 * control disposes the service. Choosing the manual item shows the URL box; choosing a discovered
 * device hides it and copies in the device's URL.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.obrovan.agri.discovery.upnp.events;

namespace com.obrovan.agri.discovery.upnp
{
    public partial class VelosDeviceDiscoveryControl : UserControl
    {
        /// <summary>
        /// Set by the host before load when UseDiscovery is true; after that it is rewritten on
        /// every selection and is empty while the manual item is selected.
        /// </summary>
        public string Udn { get; set; }

        public string FriendlyNameUpnP { get; set; }

        /// <summary>
        /// Read once in OnLoad to pick the first selection; after that it tracks whether a
        /// discovered device is selected.
        /// </summary>
        public bool UseDiscovery { get; set; }

        public string UserName { get { return editName.Text; } set { editName.Text = value; } }

        public string Password { get { return editPassword.Text; } set { editPassword.Text = value; } }

        public string Url { get { return editURL.Text; } set { editURL.Text = value; } }

        /// <summary>
        /// Created in the constructor, started only at the end of OnLoad and disposed when the
        /// control is disposed.
        /// </summary>
        private readonly VelosUPnPService _uPnPService;

        /// <summary>
        /// Udn chosen at load; each later report for this Udn reselects its item, so the saved
        /// choice stays selected as the device comes and goes.
        /// </summary>
        private string _selectedUdn;
        /// <summary>
        /// The one manual-entry item, which the selection handler matches by reference.
        /// </summary>
        private readonly ManualVelosDeviceItem _manualDevice = new ManualVelosDeviceItem();

        public VelosDeviceDiscoveryControl()
        {
            InitializeComponent();

            _uPnPService = new VelosUPnPService();
            _uPnPService.VelosDeviceAdded += VelosDeviceAdded;
            _uPnPService.VelosDeviceRemoved += VelosDeviceRemoved;
            _uPnPService.VelosDeviceUpdated += VelosDeviceUpdated;

            Disposed += OnDisposed;
            Load += OnLoad;
        }

        private void VelosDeviceAdded(object sender, VelosDeviceEventArgs e)
        {
            UpdateVelosDevice(e.VelosDevice, true);
        }

        private void VelosDeviceUpdated(object sender, VelosDeviceEventArgs e)
        {
            UpdateVelosDevice(e.VelosDevice, true);
        }

        private void VelosDeviceRemoved(object sender, VelosDeviceEventArgs e)
        {
            // A removed device keeps its entry in the list and is only marked offline.
            UpdateVelosDevice(e.VelosDevice, false);
        }

        /// <summary>
        /// An existing item is updated in place and returned, so the item object the combo box
        /// holds stays the same. New items go in at index 0, so the manual item, added first in
        /// OnLoad, stays at the bottom; the selected item stays selected.
        /// </summary>
        private VelosDeviceItem AddOrUpdateVelosDevice(VelosDevice velosDevice, bool online)
        {
            var updatedItem = new VelosDeviceItem(velosDevice, online);

            var existingItem = FindExistingItem(velosDevice.Udn);
            if (existingItem != null)
            {
                existingItem.Update(updatedItem);
                updatedItem = existingItem;
            }
            else
            {
                var selectedItem = comboBoxVelosDevices.SelectedItem;
                comboBoxVelosDevices.Items.Insert(0, updatedItem);
                comboBoxVelosDevices.SelectedItem = selectedItem;
            }
            return updatedItem;
        }

        private VelosDeviceItem FindExistingItem(string udn)
        {
            foreach (VelosDeviceItem existingVelosDevice in comboBoxVelosDevices.Items)
            {
                if (existingVelosDevice.Udn == udn) // udn is unique description id
                {
                    return existingVelosDevice;
                }
            }
            return null;
        }

        private void UpdateVelosDevice(VelosDevice device, bool online)
        {
            // Discovery events can arrive on another thread, so BeginInvoke reruns this call on the UI
            // thread; the list is only changed there. It does not wait, as the discovery service holds
            // its filters while it reports, and disposing the control on the UI thread waits for them.
            if (comboBoxVelosDevices.InvokeRequired)
            {
                // required for dll
                BeginInvoke(new Action(() => UpdateVelosDevice(device, online)));
                return;
            }

            var updated = AddOrUpdateVelosDevice(device, online);

            if (string.Equals(device.Udn, _selectedUdn))
            {
                comboBoxVelosDevices.SelectedItem = updated;
                // The item may already be the selected one, updated in place: its values are copied again.
                comboBoxVelosDevices_SelectedIndexChanged(comboBoxVelosDevices, EventArgs.Empty);
            }

            // workaround to trigger repaint after updating combobox
            comboBoxVelosDevices.Refresh();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            comboBoxVelosDevices.Items.Add(_manualDevice);

            if (UseDiscovery)
            {
                HideUrlToVelos();

                // Placeholder built from the saved values so the stored choice shows before
                // discovery reports; when that device reports with the same Udn, the placeholder
                // is updated rather than duplicated.
                var keepDevice = new VelosDeviceItem(Udn, FriendlyNameUpnP, Url);

                comboBoxVelosDevices.Items.Insert(0, keepDevice);
                // Setting SelectedItem raises SelectedIndexChanged, which writes the item's values
                // back into the properties.
                comboBoxVelosDevices.SelectedItem = keepDevice;
                _selectedUdn = Udn;
            }
            else
            {
                ShowUrlToVelos();
                comboBoxVelosDevices.SelectedItem = _manualDevice;
            }

            // start last after initiating state
            _uPnPService.Start();
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            _uPnPService.Dispose();
        }

        private void comboBoxVelosDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedDevice = comboBoxVelosDevices.SelectedItem as VelosDeviceItem;
            if (selectedDevice == _manualDevice)
            {
                UseDiscovery = false;
                Udn = string.Empty;
                FriendlyNameUpnP = string.Empty;
                ShowUrlToVelos();
            }
            else
            {
                UseDiscovery = true;
                Udn = selectedDevice.Udn;
                FriendlyNameUpnP = selectedDevice.FriendlyName;
                // Url returns the device address from the hidden text box, so callers read the
                // same property in both modes.
                Url = selectedDevice.Url.ToString();
                HideUrlToVelos();
            }
        }

        private void ShowUrlToVelos()
        {
            labelUrlToVelos.Visible = true;
            editURL.Visible = true;
        }

        private void HideUrlToVelos()
        {
            labelUrlToVelos.Visible = false;
            editURL.Visible = false;
        }

        #region IContainer and Dispose

        /// <summary>
        /// Only the designer components are released here; the service is disposed through the
        /// Disposed event in OnDisposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
