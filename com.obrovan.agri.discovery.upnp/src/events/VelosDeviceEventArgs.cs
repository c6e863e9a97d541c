/*
 * Carries the VelosDevice that a filter reports to its Added, Updated and Removed handlers.
 */
using System;

namespace com.obrovan.agri.discovery.upnp.events
{
    public class VelosDeviceEventArgs : EventArgs
    {
        public VelosDevice VelosDevice { get; private set; }

        internal VelosDeviceEventArgs(VelosDevice device)
        {
            VelosDevice = device;
        }
    }
}
