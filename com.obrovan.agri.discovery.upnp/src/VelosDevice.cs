/*
 * Marks a device that passed VelosUPnPService's Velos check, adding no members.
 */
using Mono.Upnp;

namespace com.obrovan.agri.discovery.upnp
{
    public sealed class VelosDevice : UPnPDevice
    {
        internal VelosDevice(Device device)
            : base(device)
        {

        }
    }
}
