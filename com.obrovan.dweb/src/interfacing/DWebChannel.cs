/*
 * Holds one process-wide connection to the server and watches whether the server is reachable and
 * new enough to use. A timer repeatedly reads the version through ProcessUnitService, parses it
 * into numbers, records version and build, and treats a major version of 4 or more as discovered.
 * After each check, DWebDiscoveryChanged reports the previous and new state. Create replaces the
 * static instance, GetChannel returns it, and Destroy disposes it. The EventManagerProxy built
 * here listens to the same discovery event to start and stop its polling.
 */
using System;
using System.Threading;
using System.Timers;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.dweb.services.processunit;
using Timer = System.Timers.Timer;

namespace com.obrovan.dweb.interfacing
{
    /// <summary>
    /// Passes the discovery state before and after one timer check. Both flags are false until they
    /// are set.
    /// </summary>
    public class DWebDiscoveryChangedEventArgs : System.EventArgs
    {
        private bool m_wasDiscovered;
        private bool m_Discovered;

        public DWebDiscoveryChangedEventArgs()
        {
        }

        public bool WasDiscovered
        {
            get { return m_wasDiscovered; }
            set { m_wasDiscovered = value; }
        }

        public bool Discovered
        {
            get { return m_Discovered; }
            set { m_Discovered = value; }
        }
    }

    public class DWebChannel : IDisposable
    {
        /// <summary>
        /// Timer intervals in milliseconds: 100 for the first check after construction, 5000
        /// between retries while undiscovered, and 10000 between re-checks once discovered.
        /// </summary>
        private const long INTERVAL_INITIAL_CHECK = 100;
        private const long INTERVAL_DISCOVERING = 5000;
        private const long INTERVAL_CHECKING = 10000;

        /// <summary>
        /// The single shared instance. Create replaces it, Destroy clears it, and GetChannel hands
        /// it to callers such as DWebChannelComponent.
        /// </summary>
        private static DWebChannel m_Channel = null;

        private readonly System.Timers.Timer m_discoveryTimer;

        private EventManagerProxy m_eventManager;
        private ServiceConnection m_connection;
        private ConnectionErrorCodes m_errorCode;
        private bool m_discovered;
        private int m_version;
        private int m_build;

        public delegate void DWebDiscoveryEventHandler(object sender, DWebDiscoveryChangedEventArgs pe);

        private ProcessUnitService m_processUnitService;

        public event DWebDiscoveryEventHandler DWebDiscoveryChanged;

        /// <summary>
        /// Any existing channel is disposed first, which stops its timer and logs out its
        /// connection before the new HTTP connection becomes the shared instance.
        /// </summary>
        public static DWebChannel Create(Uri url, string UserName, string Password)
        {
            if (m_Channel != null)
            {
                m_Channel.Dispose();
            }
            m_Channel = new DWebChannel(new ServiceConnectionHTTP(url, UserName, Password));
            return m_Channel;
        }

        /// <summary>
        /// Throws instead of returning null when no channel exists. DWebChannelComponent catches
        /// this and leaves its own channel null.
        /// </summary>
        public static DWebChannel GetChannel()
        {
            if (m_Channel == null)
            {
                throw new ConnectionException(ConnectionErrorCodes.ChannelNotInitialized,
                    "Channel not initialized, user not logged in?");
            }
            return m_Channel;
        }

        public static void Destroy()
        {
            if (m_Channel != null)
            {
                m_Channel.Dispose();
                m_Channel = null;
            }
        }

        /// <summary>
        /// With a null connection, neither the service nor the timer is created, so no discovery
        /// ever runs and the readonly timer stays null. The event manager is built in both cases
        /// and hooks this instance's discovery event.
        /// </summary>
        public DWebChannel(ServiceConnection connection)
        {
            m_discovered = false;
            m_connection = connection;
            m_eventManager = new EventManagerProxy(this);

            if (connection != null)
            {
                m_processUnitService = new ProcessUnitService(this);
                m_discoveryTimer = new System.Timers.Timer();
                m_discoveryTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                m_discoveryTimer.Interval = INTERVAL_INITIAL_CHECK;
                m_discoveryTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Releases in order: timer first, so no new check starts, then the version service, the
        /// event manager, and finally the connection logout. Any exception is caught and ignored,
        /// and the steps after it do not run.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_discoveryTimer != null)
                {
                    m_discoveryTimer.Dispose();
                }
                m_discovered = false;
                if (m_processUnitService != null)
                {
                    m_processUnitService.Dispose();
                    m_processUnitService = null;
                }
                if (m_eventManager != null)
                {
                    m_eventManager.Dispose();
                    m_eventManager = null;
                }
                if (m_connection != null)
                {
                    m_connection.Logout();
                    m_connection = null;
                }
            }
            catch (Exception e)
            {
            }
        }

        public ServiceConnection Connection
        {
            get { return m_connection; }
        }

        public bool IsDiscovered
        {
            get { return m_discovered; }
        }

        public int Version
        {
            get { return m_version; }
        }

        public int BuildNumber
        {
            get { return m_build; }
        }

        public EventManagerProxy EventManager
        {
            get { return m_eventManager; }
        }

        public ConnectionErrorCodes ErrorCode
        {
            get { return m_errorCode; }
            set { m_errorCode = value; }
        }

        /// <summary>
        /// The timer is disabled for the whole check so ticks cannot overlap, and it is re-armed in
        /// the finally block. Discovered is reset before the query, so any failure reports false.
        /// The event fires on every tick, even when the state has not changed.
        /// </summary>
        private void OnTimedEvent(System.Object sender, ElapsedEventArgs e)
        {
            m_discoveryTimer.Enabled = false;
            var wasDiscovered = m_discovered;
            m_discovered = false;
            try
            {
                string version = m_processUnitService.Version;
                try
                {
                    var parts = parseVersion(version);
                    setVersion(parts);
                    m_discovered = isVersion4Plus(parts);
                }
                catch (Exception e1)
                {
                }
            }
            catch (ConnectionException ce)
            {
                // Only connection failures record an error code; any other failure leaves
                // ErrorCode at its previous value.
                this.ErrorCode = ce.ErrorCode;
            }
            catch (Exception e2)
            {
            }

            try
            {
                sendEvent(wasDiscovered, m_discovered);
            }
            catch (Exception e3)
            {
                Console.WriteLine(e3.Message);
            }
            finally
            {
                // Chooses the next wait: 10000 ms after a successful discovery, otherwise 5000 ms.
                // The initial 100 ms is used only once.
                m_discoveryTimer.Interval = m_discovered ? INTERVAL_CHECKING : INTERVAL_DISCOVERING;
                m_discoveryTimer.Enabled = true;
            }
        }

        private void sendEvent(bool wasDiscovered, bool newDiscovered)
        {
            if (DWebDiscoveryChanged != null)
            {
                DWebDiscoveryChangedEventArgs e = new DWebDiscoveryChangedEventArgs();
                e.WasDiscovered = wasDiscovered;
                e.Discovered = newDiscovered;

                DWebDiscoveryChanged(this, e);
            }
        }

        /// <summary>
        /// Splits on dots and parses every part, so a null version yields an empty array. An empty
        /// part, as in "4..1", makes int.Parse throw.
        /// </summary>
        private int[] parseVersion(string version)
        {
            if (version != null)
            {
                string[] parts = version.Split('.');
                int[] intParts = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    intParts[i] = int.Parse(parts[i]);
                }
                return intParts;
            }
            return new int[0];
        }

        private bool isVersion4Plus(int[] versionParts)
        {
            // An empty array gives false, "3.9" gives false, and "4" or "4.0" gives true.
            return versionParts.Length >= 1 && versionParts[0] >= 4;
        }

        private void setVersion(int[] versionParts)
        {
            if (versionParts.Length >= 2)
            {
                m_version = (versionParts[0] * 100) + versionParts[1];
                m_build = versionParts.Length > 3 ? versionParts[3] : 0;
            }
        }
    }
}
