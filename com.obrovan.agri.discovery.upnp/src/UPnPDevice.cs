/*
 * Wraps a device found through Mono.Upnp in a snapshot of its descriptive fields and at most one
 * Icon. The fields are copied once when the object is built, and their setters are internal, so
 * outside code can only read them. Equality compares all nine properties, and the hash combines
 * the same nine.
 */
using System;
using Mono.Upnp;
using System.Linq;

namespace com.obrovan.agri.discovery.upnp
{
    public class UPnPDevice
    {
        public string Udn { get; internal set; }
        public string FriendlyName { get; internal set; }
        public string Manufacturer { get; internal set; }
        public Uri ManufacturerUrl { get; internal set; }
        public Uri PresentationUrl { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string ModelName { get; internal set; }
        public string ModelNumber { get; internal set; }
        public Icon Icon { get; internal set; }

        /// <summary>
        /// Reads each property once from the Mono.Upnp Device. The icon is built only when the
        /// device lists at least one.
        /// </summary>
        internal UPnPDevice(Device device) 
        {
            Udn = device.Udn;
            FriendlyName = device.FriendlyName;
            Manufacturer = device.Manufacturer;
            ManufacturerUrl = device.ManufacturerUrl;
            PresentationUrl = device.PresentationUrl;
            SerialNumber = device.SerialNumber;
            ModelName = device.ModelName;
            ModelNumber = device.ModelNumber;

            // Only the first listed icon is kept. If the list is empty, FirstOrDefault gives null
            // and Icon stays null.
            Mono.Upnp.Icon icon = device.Icons.FirstOrDefault();
            if (icon != null)
            {
                Icon = new Icon()
                {
                    MimeType = icon.MimeType,
                    Width = icon.Width,
                    Height = icon.Height,
                    Url = icon.Url,
                    Depth = icon.Depth
                };
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // GetType() is used instead of a fixed type, so a VelosDevice only equals another
            // VelosDevice, never a plain UPnPDevice with the same fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            UPnPDevice other = (UPnPDevice)obj;
            return Udn == other.Udn && FriendlyName == other.FriendlyName && 
                    Manufacturer == other.Manufacturer && ManufacturerUrl == other.ManufacturerUrl && 
                       PresentationUrl == other.PresentationUrl && SerialNumber == other.SerialNumber && 
                        ModelName == other.ModelName && ModelNumber == other.ModelNumber && Equals(Icon, other.Icon);
        }

        /// <summary>
        /// XOR of the same nine fields used by Equals, with null counting as 0, so equal devices
        /// get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Udn != null ? Udn.GetHashCode() : 0);
                hashCode = hashCode ^ (FriendlyName != null ? FriendlyName.GetHashCode() : 0);
                hashCode = hashCode ^ (Manufacturer != null ? Manufacturer.GetHashCode() : 0);
                hashCode = hashCode ^ (ManufacturerUrl != null ? ManufacturerUrl.GetHashCode() : 0);
                hashCode = hashCode ^ (PresentationUrl != null ? PresentationUrl.GetHashCode() : 0);
                hashCode = hashCode ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
                hashCode = hashCode ^ (ModelName != null ? ModelName.GetHashCode() : 0);
                hashCode = hashCode ^ (ModelNumber != null ? ModelNumber.GetHashCode() : 0);
                hashCode = hashCode ^ (Icon != null ? Icon.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Icon is left out of the text, although Equals compares it.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[UPnPDevice: Udn={0}, FriendlyName={1}, Manufacturer={2}, ManufacturerUrl={3}, PresentationUrl={4}, SerialNumber={5}, ModelName={6}, ModelNumber={7}]", Udn, FriendlyName, Manufacturer, ManufacturerUrl, PresentationUrl, SerialNumber, ModelName, ModelNumber);
        }
    }
}
