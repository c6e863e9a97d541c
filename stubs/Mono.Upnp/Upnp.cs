/*
 * Replacement for the outside Mono.Upnp library, which can't be had: a small SSDP client with only
 * the members the discovery code calls, written from its callers. Browse sends an SSDP M-SEARCH for
 * a device type to the SSDP multicast group on the loopback interface only (every few seconds while
 * browsing), and raises DeviceAdded for each device that answers, once; GetDevice reads the
 * device's description from the LOCATION it gave, once. A device that misses several searches in a
 * row is reported by DeviceRemoved, with the device as it was read before, and by DeviceAdded again
 * when it answers again. DeviceUpdated is never raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Mono.Upnp
{
    /// <summary>
    /// Client runs two threads over one loopback socket: the timer thread raises every known
    /// device's miss count and resends the search, and the listener thread records answers by USN
    /// and sets that count back to zero. Both share the _seen table under its lock and raise events
    /// only after leaving it, so handlers run on either thread. A device is dropped once its count
    /// passes three, at the fourth search with no answer in between (about twelve seconds at the
    /// three-second interval). Stop closes the socket, and the listener then ends through its
    /// caught exception.
    /// </summary>
    public enum UpnpOperation
    {
        Added,
        Removed,
        Updated
    }

    public class DeviceType
    {
        /// <summary>From "urn:domain-name:device:type:version".</summary>
        public DeviceType(string urn)
        {
            var parts = (urn ?? string.Empty).Split(':');
            DomainName = parts.Length > 1 ? parts[1] : null;
            Type = parts.Length > 3 ? parts[3] : null;
        }

        public string DomainName { get; }
        public string Type { get; }
    }

    public class Icon
    {
        public string MimeType { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int Depth { get; internal set; }
        public Uri Url { get; internal set; }
    }

    public class Device
    {
        public string Udn { get; internal set; }
        public DeviceType Type { get; internal set; }
        public string FriendlyName { get; internal set; }
        public string Manufacturer { get; internal set; }
        public Uri ManufacturerUrl { get; internal set; }
        public Uri PresentationUrl { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string ModelName { get; internal set; }
        public string ModelNumber { get; internal set; }
        public IEnumerable<Icon> Icons { get; internal set; }
    }

    public class DeviceAnnouncement
    {
        private readonly Uri _location;
        private Device _device;

        internal DeviceAnnouncement(Uri location)
        {
            _location = location;
        }

        /// <summary>Reads the device description (UPnP device XML) from the announced location; later calls give what was read.</summary>
        public Device GetDevice()
        {
            if (_device != null)
            {
                return _device;
            }
            string xml;
            using (var web = new WebClient())
            {
                xml = web.DownloadString(_location);
            }
            var device = XDocument.Parse(xml).Descendants().First(e => e.Name.LocalName == "device");
            Func<XElement, string, string> text = (e, name) => e.Elements().FirstOrDefault(c => c.Name.LocalName == name)?.Value.Trim();
            Func<string, Uri> url = value => string.IsNullOrEmpty(value) ? null : new Uri(_location, value);
            return _device = new Device
            {
                Udn = text(device, "UDN"),
                Type = new DeviceType(text(device, "deviceType")),
                FriendlyName = text(device, "friendlyName"),
                Manufacturer = text(device, "manufacturer"),
                ManufacturerUrl = url(text(device, "manufacturerURL")),
                PresentationUrl = url(text(device, "presentationURL")),
                SerialNumber = text(device, "serialNumber"),
                ModelName = text(device, "modelName"),
                ModelNumber = text(device, "modelNumber"),
                Icons = device.Descendants().Where(e => e.Name.LocalName == "icon").Select(e => new Icon
                {
                    MimeType = text(e, "mimetype"),
                    Width = int.Parse(text(e, "width") ?? "0"),
                    Height = int.Parse(text(e, "height") ?? "0"),
                    Depth = int.Parse(text(e, "depth") ?? "0"),
                    Url = url(text(e, "url"))
                }).ToList()
            };
        }
    }

    public class DeviceEventArgs : EventArgs
    {
        internal DeviceEventArgs(DeviceAnnouncement device, UpnpOperation operation)
        {
            Device = device;
            Operation = operation;
        }

        public DeviceAnnouncement Device { get; }
        public UpnpOperation Operation { get; }
    }

    public class Client : IDisposable
    {
        private static readonly IPEndPoint Ssdp = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);
        private const int SearchInterval = 3000;
        private const int MissedSearches = 3;

        /// <summary>A device's announcement, and the searches sent since it last answered.</summary>
        private class Seen
        {
            public DeviceAnnouncement Announcement;
            public int Missed;
        }

        private readonly Dictionary<string, Seen> _seen = new Dictionary<string, Seen>();
        private UdpClient _socket;
        private Timer _search;

        public event EventHandler<DeviceEventArgs> DeviceAdded;
        public event EventHandler<DeviceEventArgs> DeviceUpdated;
        public event EventHandler<DeviceEventArgs> DeviceRemoved;

        public void Browse(string type)
        {
            var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            socket.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Loopback.GetAddressBytes());
            _socket = socket;
            var search = Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\nHOST: 239.255.255.250:1900\r\nMAN: \"ssdp:discover\"\r\nMX: 1\r\nST: " + type + "\r\n\r\n");
            new Thread(() => Listen(socket)) { IsBackground = true }.Start();
            _search = new Timer(_ => Search(socket, search), null, 0, SearchInterval);
        }

        private void Search(UdpClient socket, byte[] search)
        {
            List<DeviceAnnouncement> removed;
            lock (_seen)
            {
                foreach (var seen in _seen.Values)
                {
                    seen.Missed++;
                }
                var gone = _seen.Where(pair => pair.Value.Missed > MissedSearches).ToList();
                gone.ForEach(pair => _seen.Remove(pair.Key));
                removed = gone.Select(pair => pair.Value.Announcement).ToList();
            }
            removed.ForEach(device => DeviceRemoved?.Invoke(this, new DeviceEventArgs(device, UpnpOperation.Removed)));
            try
            {
                socket.Send(search, search.Length, Ssdp);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Listen(UdpClient socket)
        {
            while (true)
            {
                string response;
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    response = Encoding.ASCII.GetString(socket.Receive(ref from));
                }
                catch (Exception)
                {
                    return;
                }
                var headers = response.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(1)
                    .Select(line => line.Split(new[] { ':' }, 2)).Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0].Trim().ToUpperInvariant(), pair => pair[1].Trim());
                if (!headers.TryGetValue("LOCATION", out var location) || !headers.TryGetValue("USN", out var usn))
                {
                    continue;
                }
                DeviceAnnouncement added = null;
                lock (_seen)
                {
                    if (!_seen.TryGetValue(usn, out var seen))
                    {
                        _seen.Add(usn, seen = new Seen { Announcement = added = new DeviceAnnouncement(new Uri(location)) });
                    }
                    seen.Missed = 0;
                }
                if (added != null)
                {
                    DeviceAdded?.Invoke(this, new DeviceEventArgs(added, UpnpOperation.Added));
                }
            }
        }

        public void Stop()
        {
            _search?.Dispose();
            _socket?.Close();
            _search = null;
            _socket = null;
            lock (_seen)
            {
                _seen.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
