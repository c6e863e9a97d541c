/*
 * Subscribes to Velos device changes through a predicate. VelosUPnPService passes each Added,
 * Updated or Removed device to every registered filter through OnVelosDeviceEvent. The filter
 * drops devices the predicate rejects and raises the matching event for the rest.
 * CheckExistingDevices tells the service whether devices it already knows should be replayed as
 * Added when the filter is registered.
 */
using System;
using com.obrovan.agri.discovery.upnp.events;
using Mono.Upnp;

namespace com.obrovan.agri.discovery.upnp
{
    public class VelosDeviceFilter
    {
        public delegate bool MatchFilter(VelosDevice device);

        public event EventHandler<VelosDeviceEventArgs> VelosDeviceAdded;
        public event EventHandler<VelosDeviceEventArgs> VelosDeviceUpdated;
        public event EventHandler<VelosDeviceEventArgs> VelosDeviceRemoved;

        public MatchFilter Filter { get; private set; }
        public bool CheckExistingDevices { get; private set; }

        /// <summary>
        /// The parameterless filter accepts every device and asks for existing devices to be
        /// replayed.
        /// </summary>
        public VelosDeviceFilter() : this(device => { return true; })
        {
        }

        public VelosDeviceFilter(MatchFilter filter) : this(filter, true)
        {
        }

        /// <summary>
        /// A null predicate throws ArgumentException here, so Filter is never null when
        /// OnVelosDeviceEvent calls it.
        /// </summary>
        public VelosDeviceFilter(MatchFilter filter, bool checkExistingDevices)
        {
            if (filter == null)
            {
                throw new ArgumentException("The given filter can not be null", "filter");
            }
            Filter = filter;
            CheckExistingDevices = checkExistingDevices;
        }

        /// <summary>
        /// Runs on the thread that reports the device and calls the handlers on that same thread.
        /// Any operation other than the three listed is ignored.
        /// </summary>
        internal void OnVelosDeviceEvent(VelosDevice device, UpnpOperation operation)
        {
            if (!Filter(device))
            {
                return;
            }
            switch (operation)
            {
                case UpnpOperation.Added:
                    FireEvent(VelosDeviceAdded, device);
                    break;
                case UpnpOperation.Removed:
                    FireEvent(VelosDeviceRemoved, device);
                    break;
                case UpnpOperation.Updated:
                    FireEvent(VelosDeviceUpdated, device);
                    break;
            }
        }

        private void FireEvent(EventHandler<VelosDeviceEventArgs> handler, VelosDevice device)
        {
            // A null delegate means nobody subscribed, and the event is skipped.
            if (handler != null)
            {
                handler(this, new VelosDeviceEventArgs(device));
            }
        }
    }
}
