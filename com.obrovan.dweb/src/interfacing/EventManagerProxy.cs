/*
 * Keeps per-template listener lists and polls the server for matching events. When listeners exist
 * and the connection is up, a 50 ms timer fires pollForEvents. Each poll sends one "subscribe" RPC
 * naming every subscribed event type, deserializes the returned list into AbstractServerDataEvent
 * objects, and hands each to the listeners registered for that event's type name. The timer starts
 * on subscribe or on discovery and stops on the last unsubscribe or on loss of discovery. The
 * m_timerEnabled flag records the intended state while a poll briefly pauses the timer.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Rpc;
using com.obrovan.dweb.services;
using Newtonsoft.Json.Linq;
using Timer = System.Timers.Timer;

namespace com.obrovan.dweb.interfacing
{
    public class EventManagerProxy
    {
        /// <summary>
        /// Milliseconds between the end of one poll and the next, since each poll disables the
        /// timer until it finishes.
        /// </summary>
        private const int POLLING_INTERVAL = 50;
        private const string SERVICEMETHOD = "subscribe";
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly Dictionary<EventTemplate, List<EventListener>> m_eventListeners;
        private readonly DWebChannel m_channel;
        /// <summary>
        /// Milliseconds since the Unix epoch when this proxy was built. It combines with the
        /// dictionary's hash code into the subscription id sent on every poll.
        /// </summary>
        private readonly long PAGEID;
        private readonly Timer m_Timer;
        /// <summary>
        /// The intended running state, guarded by m_timerEnabledLock. m_Timer.Enabled can be
        /// briefly false during a poll while this stays true.
        /// </summary>
        private bool m_timerEnabled;
        private readonly object m_timerEnabledLock;


        public EventManagerProxy(DWebChannel channel)
        {
            PAGEID = (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
            m_eventListeners = new Dictionary<EventTemplate, List<EventListener>>();
            m_channel = channel;
            m_channel.DWebDiscoveryChanged += new DWebChannel.DWebDiscoveryEventHandler(DWebDiscoveryEvent);

            m_Timer = new Timer();
            m_Timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            m_Timer.Interval = POLLING_INTERVAL;
            m_Timer.Enabled = false;
            m_timerEnabled = false;
            m_timerEnabledLock = new object();
        }


        /// <summary>
        /// Detaching with a new delegate works because delegates with the same target and method
        /// compare equal. The timer is stopped before disposal so that EnableTimer finds the
        /// intended state false.
        /// </summary>
        public void Dispose()
        {
            lock (m_eventListeners)
            {
                if (m_channel != null)
                {
                    m_channel.DWebDiscoveryChanged -= new DWebChannel.DWebDiscoveryEventHandler(DWebDiscoveryEvent);
                }
                m_eventListeners.Clear();
                StopTimer();
                m_Timer.Dispose();
            }
        }

        public DWebChannel Channel
        {
            get { return m_channel; }
        }

        /// <summary>
        /// Templates that compare equal share one list. Adding the same listener twice means it is
        /// notified twice. The timer start happens after the lock is released.
        /// </summary>
        public void subscribe(EventTemplate template, EventListener listener)
        {
            lock (m_eventListeners)
            {
                List<EventListener> listenerList;
                if (!m_eventListeners.TryGetValue(template, out listenerList))
                {
                    listenerList = new List<EventListener>();
                    m_eventListeners.Add(template, listenerList);
                }
                listenerList.Add(listener);
            }
            StartTimerIfRequired();
        }

        /// <summary>
        /// Removes one occurrence of the listener, and drops the template once its list is empty so
        /// later polls no longer name that event. Removing the last template stops polling.
        /// </summary>
        public void unsubscribe(EventTemplate template, EventListener listener)
        {
            lock (m_eventListeners)
            {
                List<EventListener> listenerList;
                if (m_eventListeners.TryGetValue(template, out listenerList))
                {
                    listenerList.Remove(listener);
                    if (listenerList.Count == 0)
                    {
                        m_eventListeners.Remove(template);
                    }
                }
                if (m_eventListeners.Count == 0)
                {
                    StopTimer();
                }
            }
        }

        /// <summary>
        /// Starts only when there are listeners, a connection that reports connected, and no
        /// running timer. The discovery state is not checked here; DWebDiscoveryEvent handles that.
        /// </summary>
        private void StartTimerIfRequired()
        {
            ServiceConnection connection = m_channel.Connection;
            lock (m_timerEnabledLock)
            {
                if (m_eventListeners.Count > 0 && connection != null && connection.IsConnected() && !m_timerEnabled)
                {
                    m_Timer.Enabled = true;
                    m_timerEnabled = true;
                }
            }
        }

        private void StopTimer()
        {
            lock (m_timerEnabledLock)
            {
                if (m_timerEnabled)
                {
                    m_Timer.Enabled = false;
                    m_timerEnabled = false;
                }
            }
        }

        /// <summary>
        /// Touches only the timer, not m_timerEnabled, so EnableTimer can restore whatever state
        /// was intended when the poll ends.
        /// </summary>
        private void DisableTimer()
        {
            m_Timer.Enabled = false;
        }

        /// <summary>
        /// If StopTimer ran during the poll, m_timerEnabled is false and the timer stays off.
        /// </summary>
        private void EnableTimer()
        {
            lock (m_timerEnabledLock)
            {
                m_Timer.Enabled = m_timerEnabled;
            }
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            pollForEvents();
        }

        /// <summary>
        /// Discovery starts polling if listeners exist, and loss of discovery stops it. The channel
        /// raises this on every check, so repeated calls are expected and harmless because both
        /// methods test m_timerEnabled.
        /// </summary>
        private void DWebDiscoveryEvent(object sender, DWebDiscoveryChangedEventArgs evt)
        {
            if (evt.Discovered)
            {
                StartTimerIfRequired();
            }
            else
            {
                StopTimer();
            }
        }

        /// <summary>
        /// When there is no connection, this returns before disabling, so the timer keeps firing
        /// every 50 ms until a connection appears. The catch-all ensures EnableTimer is always
        /// reached after a poll.
        /// </summary>
        private void pollForEvents()
        {
            ServiceConnection connection = m_channel.Connection;
            if (connection == null || !connection.IsConnected())
            {
                return;
            }

            DisableTimer();

            try
            {
                subscribe();
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected exception " + e.Message + " " + e.StackTrace);
            }

            EnableTimer();
        }

        /// <summary>
        /// Listeners are grouped by the simple type name of each template's event and copied under
        /// the lock. The network call and the callbacks then run without holding it. Routing uses
        /// the type name only, so template Args are not consulted and every listener of that event
        /// type receives each such event.
        /// </summary>
        private void subscribe()
        {
            var args = CreateArguments();
            if (args == null) return;
            var connection = m_channel.Connection;
            if (connection == null || !connection.IsConnected()) return;


            Dictionary<string, List<EventListener>> mapEvtNameListOfListeners =
                new Dictionary<string, List<EventListener>>();
            lock (m_eventListeners)
            {
                foreach (EventTemplate itEvtCache in m_eventListeners.Keys)
                {
                    // find lookup map for event
                    List<EventListener> listenersInMap;
                    if (!mapEvtNameListOfListeners.TryGetValue(itEvtCache.Event.GetType().Name, out listenersInMap))
                    {
                        listenersInMap = new List<EventListener>();
                        mapEvtNameListOfListeners[itEvtCache.Event.GetType().Name] = listenersInMap;
                    }
                    // add all listeners
                    m_eventListeners[itEvtCache].ForEach(e => listenersInMap.Add(e));
                }
            }

            try
            {
                // Json.NET converts the response into events through the converter declared on
                // AbstractServerDataEvent. A JSON null yields a null list, which ends the poll.
                var dws_events = connection.Invoke(new RpcCall(null, SERVICEMETHOD, args)).ToObject<List<AbstractServerDataEvent>>();

                if (dws_events == null)
                {
                    return;
                }

                foreach (AbstractServerDataEvent dws_evt in dws_events)
                {
                    // Every event arriving maps to a number of listeners.
                    // This map is for efficiency reasons, rather than calling a chain of if/else conditions
                    List<EventListener> listenersForEvent;
                    // Null events and events with no listeners for their type name are skipped.
                    if (dws_evt == null || !mapEvtNameListOfListeners.TryGetValue(
                        dws_evt.GetType().Name, out listenersForEvent) || listenersForEvent.Count == 0)
                    {
                        continue;
                    }
                    foreach (EventListener itEventListener in listenersForEvent)
                    {
                        // Each listener is isolated, so one that throws does not stop the rest
                        // from being notified.
                        try
                        {
                            itEventListener.notify(dws_evt);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Exception in notifying listener: " + itEventListener.GetType() + " " +
                                              e.Message);
                        }
                    }
                }
            }
            catch (ConnectionException e)
            {
                Console.WriteLine("Connection exception");
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected exception " + e.Message + " " + e.StackTrace);
            }
        }


        /// <summary>
        /// Returns null when no templates exist, so no request is sent. For example, a template for
        /// A without args and one for B with args x produce events ["A","B"] and
        /// parameterized_events [{event:"B",args:x}]. A template's name is listed once per
        /// template, so two templates of one type repeat it.
        /// </summary>
        private IList<object> CreateArguments() 
        {
            var parameters = new List<object>();
            var args = new Dictionary<string, object>();
            List<string> events = new List<string>();
            var parameterized_events = new List<Dictionary<string, object>>();
            lock (m_eventListeners)
            {
                // The dictionary instance lives as long as the proxy, so this id stays the same
                // across all polls of one proxy.
                args.Add("subscription_id", (PAGEID + m_eventListeners.GetHashCode()));
                foreach (EventTemplate itEvtCache in m_eventListeners.Keys)
                {
                    events.Add(itEvtCache.Event.GetType().Name);
                    if (itEvtCache.Args != null)
                    {
                        parameterized_events.Add(new Dictionary<string, object>()
                        {
                            {"event", itEvtCache.Event.GetType().Name},
                            {"args", itEvtCache.Args}
                        });
                    }
                }
            }

            if (events.Count == 0)
            {
                return null;
            }

            args.Add("events", events);
            if (parameterized_events.Count > 0)
            {
                args.Add("parameterized_events", parameterized_events);
            }

            parameters.Add(args);
            return parameters;
        }
    }
}
