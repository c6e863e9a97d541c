/*
 * Discovers devices over UPnP with a Mono.Upnp Client and hands those that pass IsVelosDevice to
 * every registered VelosDeviceFilter. Client events go through OnDeviceEvent and
 * HandleDeviceEvent, which update the Udn-keyed device map and then call CheckFilters. The public
 * events forward to a default filter that the constructor registers. Start and Stop share
 * _serviceMutex with Wait. Wait starts browsing if needed, adds a temporary filter for one Udn,
 * and stops browsing again once the last Wait that needed it returns.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Mono.Upnp;
using com.obrovan.agri.discovery.upnp.events;

namespace com.obrovan.agri.discovery.upnp
{
    public class VelosUPnPService : IDisposable
    {
        private readonly Client _client;
        /// <summary>
        /// Known Velos devices keyed by Udn. Removal announcements take entries out, and Added or
        /// Updated announcements replace them.
        /// </summary>
        private readonly ConcurrentDictionary<string, VelosDevice> _devices = new ConcurrentDictionary<string, VelosDevice>();
        /// <summary>
        /// Written only under _serviceMutex. Volatile, so reads outside the lock see the latest
        /// value.
        /// </summary>
        private volatile bool _isStarted;
        private readonly object _serviceMutex = new object();
        /// <summary>The calls of Wait that started the service, or joined one that did, and still wait.</summary>
        private int _waiting;

        /// <summary>
        /// Guards _filters. CheckFilters reads under the read lock, and AddFilter, RemoveFilter and
        /// Dispose change the list under the write lock.
        /// </summary>
        private ReaderWriterLockSlim _filtersLock = new ReaderWriterLockSlim();
        private List<VelosDeviceFilter> _filters = new List<VelosDeviceFilter>();
        /// <summary>
        /// Accepts every device and carries the handlers behind the service's public events.
        /// </summary>
        private VelosDeviceFilter _defaultFilter = new VelosDeviceFilter();

        public event EventHandler<VelosDeviceEventArgs> VelosDeviceAdded
        {
            add
            {
                _defaultFilter.VelosDeviceAdded += value;
            }
            remove
            {
                _defaultFilter.VelosDeviceAdded -= value;
            }
        }
        public event EventHandler<VelosDeviceEventArgs> VelosDeviceUpdated
        {
            add
            {
                _defaultFilter.VelosDeviceUpdated += value;
            }
            remove
            {
                _defaultFilter.VelosDeviceUpdated -= value;
            }
        }
        public event EventHandler<VelosDeviceEventArgs> VelosDeviceRemoved
        {
            add
            {
                _defaultFilter.VelosDeviceRemoved += value;
            }
            remove
            {
                _defaultFilter.VelosDeviceRemoved -= value;
            }
        }

        /// <summary>
        /// Registering the default filter here means public event subscribers hear about devices
        /// found by any later Start or Wait.
        /// </summary>
        public VelosUPnPService()
        {
            _client = new Client();
            _client.DeviceAdded += OnDeviceEvent;
            _client.DeviceUpdated += OnDeviceEvent;
            _client.DeviceRemoved += OnDeviceEvent;
            AddFilter(_defaultFilter);
        }

        /// <summary>
        /// The replay runs after the write lock is released, so it can interleave with live events
        /// for the same devices. A filter registered twice is called twice per event.
        /// </summary>
        public void AddFilter(VelosDeviceFilter filter)
        {
            _filtersLock.EnterWriteLock();
            _filters.Add(filter);
            _filtersLock.ExitWriteLock();
            if (filter.CheckExistingDevices)
            {
                foreach (VelosDevice device in _devices.Values)
                {
                    filter.OnVelosDeviceEvent(device, UpnpOperation.Added);
                }
            }
        }

        public void RemoveFilter(VelosDeviceFilter filter)
        {
            _filtersLock.EnterWriteLock();
            _filters.Remove(filter);
            _filtersLock.ExitWriteLock();
        }

        /// <summary>
        /// Handlers run while the read lock is held. A handler that calls AddFilter or RemoveFilter
        /// on the same thread tries to take the write lock inside the read lock, and the lock's
        /// default no-recursion policy throws LockRecursionException.
        /// </summary>
        private void CheckFilters(VelosDevice velosDevice, UpnpOperation operation)
        {
            _filtersLock.EnterReadLock();
            try
            {
                foreach (VelosDeviceFilter filter in _filters)
                {
                    filter.OnVelosDeviceEvent(velosDevice, operation);
                }
            }
            finally
            {
                _filtersLock.ExitReadLock();
            }
        }

        protected void OnDeviceEvent(object sender, DeviceEventArgs e)
        {
            DeviceAnnouncement announcement = e.Device;
            Device device = announcement.GetDevice();
            HandleDeviceEvent(device, e.Operation);
        }

        /// <summary>
        /// Removals are matched by Udn alone, so only devices already in the map are reported.
        /// Added and Updated go through IsVelosDevice, and each builds a new VelosDevice that
        /// replaces any stored one. Filters receive the original operation, so an Update for a
        /// device not seen before is reported as Updated, not Added.
        /// </summary>
        protected void HandleDeviceEvent(Device device, UpnpOperation operation)
        {
            if (operation == UpnpOperation.Removed)
            {
                VelosDevice removedDevice;
                if (_devices.TryRemove(device.Udn, out removedDevice))
                {
                    CheckFilters(removedDevice, UpnpOperation.Removed);
                }
            }
            else if (IsVelosDevice(device))
            {
                VelosDevice velosDevice = new VelosDevice(device);
                _devices.AddOrUpdate(device.Udn, velosDevice, (key, value) =>
                {
                    return velosDevice;
                });
                CheckFilters(velosDevice, operation);
            }
        }

        /// <summary>
        /// All three checks must match exactly, with ordinal and case-sensitive comparison.
        /// </summary>
        private bool IsVelosDevice(Device device)
        {
            return device.Type.DomainName == "schemas-upnp-org"
                && device.Type.Type == "Basic"
                && device.Manufacturer == "Obrovan";
        }

        /// <summary>
        /// Starts discovering new Velos devices in the added filters.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void Start()
        {
            lock (_serviceMutex)
            {
                if (_isStarted)
                {
                    throw new InvalidOperationException("The service is already started.");
                }

                // Searches for the same domain and device type that IsVelosDevice checks. The flag
                // is only set after Browse returns, so if Browse throws the service stays stopped.
                _client.Browse("urn:schemas-upnp-org:device:Basic:1");
                _isStarted = true;
            }
        }

        /// <summary>
        /// Stops the discovery process for new Velos devices in the added filters.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void Stop()
        {
            lock (_serviceMutex)
            {
                if (!_isStarted)
                {
                    throw new InvalidOperationException("The service is not started.");
                }
                _isStarted = false;
                _client.Stop();
            }
        }

        /// <summary>
        /// Waits and returns the Velos device with the specified udn or throws a <code>TimeoutException</code> when the timeout is expired.
        /// </summary>
        /// <param name="udn">The udn of the Velos device to search for.</param>
        /// <param name="timeout">The maximum duration of searching for the given udn.</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="TimeoutException"></exception>
        /// <returns>The <code>VelosDevice</code> with the given udn.</returns>
        public VelosDevice Wait(string udn, TimeSpan timeout)
        {
            return Wait(udn, timeout, true);
        }

        /// <summary>
        /// The token source here is never cancelled, so this overload only ends when the device is
        /// found or the timeout passes.
        /// </summary>
        public VelosDevice Wait(string udn, TimeSpan timeout, bool throwException)
        {
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            return Wait(udn, timeout, throwException, tokenSource.Token);
        }

        /// <summary>
        /// Returns at once if the device is already in the map. Otherwise it registers a one-Udn
        /// filter and blocks until that device is added, the token is cancelled, or the timeout
        /// passes.
        /// </summary>
        public VelosDevice Wait(string udn, TimeSpan timeout, bool throwException, CancellationToken token)
        {
            if (string.IsNullOrEmpty(udn))
            {
                throw new ArgumentException("The udn cannot be null or empty.", "udn");
            }

            // Example: "abc" becomes "uuid:abc". "uuid:abc" is used unchanged.
            string fixedUdn = udn;
            if (!fixedUdn.StartsWith("uuid:"))
            {
                fixedUdn = "uuid:" + fixedUdn;
            }

            // The map lookup is case-sensitive, unlike the filter below, so a Udn that differs
            // only in case is only found once it is replayed or announced.
            if (_devices.ContainsKey(fixedUdn))
            {
                return _devices[fixedUdn];
            }
            using (AutoResetEvent resetEvent = new AutoResetEvent(false))
            {
                VelosDevice foundDevice = null;
                // This constructor replays existing devices, so a device added between the lookup
                // above and AddFilter below still signals the wait.
                VelosDeviceFilter filter = new VelosDeviceFilter(device => { return string.Equals(device.Udn, fixedUdn, StringComparison.OrdinalIgnoreCase); });

                filter.VelosDeviceAdded += (sender, e) =>
                {
                    foundDevice = e.VelosDevice;
                    resetEvent.Set();
                };

                bool alreadyStarted;
                lock (_serviceMutex)
                {
                    // Started by the caller, not by a Wait: it stays started.
                    alreadyStarted = _isStarted && _waiting == 0;
                    // Example: Wait A finds the service stopped, starts it and sets _waiting to 1.
                    // Wait B sees _waiting 1, joins and sets it to 2. When A returns, the count
                    // drops to 1 and browsing continues. When B returns, it drops to 0 and Stop
                    // runs. Start is called while _serviceMutex is held, which works because
                    // Monitor locks are reentrant.
                    if (!alreadyStarted)
                    {
                        if (!_isStarted)
                        {
                            Start();
                        }
                        _waiting++;
                    }
                }

                AddFilter(filter);
                // Returns 0 when the device is found, 1 when the token is cancelled, and
                // WaitHandle.WaitTimeout when the time runs out.
                int signaled = WaitHandle.WaitAny(new WaitHandle[] { resetEvent, token.WaitHandle }, timeout);
                // The filter is removed before the counter is decremented, so a late announcement
                // can no longer set the disposed event.
                RemoveFilter(filter);

                if (!alreadyStarted)
                {
                    lock (_serviceMutex)
                    {
                        // The last waiting call stops the service.
                        if (--_waiting == 0)
                        {
                            Stop();
                        }
                    }
                }

                // Only a timeout throws. Cancellation, or passing false for throwException,
                // returns null instead.
                if (throwException && foundDevice == null && signaled == WaitHandle.WaitTimeout)
                {
                    throw new TimeoutException(string.Format("The timeout expired before the requested velos device with UDN '{0}' was found", udn));
                }
                return foundDevice;
            }
        }

        /// <summary>
        /// Clearing _filters also removes the default filter, so the public events stop firing.
        /// Browsing is stopped only if it is running, and then the client is disposed.
        /// </summary>
        public void Dispose()
        {
            _filtersLock.EnterWriteLock();
            _filters.Clear();
            _filtersLock.ExitWriteLock();

            lock (_serviceMutex)
            {
                if (_isStarted)
                {
                    Stop();
                }
            }
            _client.Dispose();
        }
    }
}
