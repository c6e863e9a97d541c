/*
 * Subscription lasts from construction to Dispose: the constructor subscribes each template and
 * notify forwards every event to OnDWebEvent. GetServiceEvents runs inside the base constructor,
 * before a subclass constructor body, so it must not rely on fields set there.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.services
{
    /// <summary>
    /// Base of every service: holds its proxy and channel, and subscribes the templates of
    /// GetServiceEvents with the channel's event manager, which hands each event to OnDWebEvent.
    /// </summary>
    public abstract class BaseDWebService<TProxy> : EventListener, IDisposable where TProxy : BaseDWebServiceProxy
    {
        /// <summary>
        /// Kept so that Dispose unsubscribes exactly the templates that were subscribed.
        /// </summary>
        private readonly List<EventTemplate> m_events;

        protected BaseDWebService(TProxy serviceProxy)
        {
            ServiceProxy = serviceProxy;
            Channel = serviceProxy.Channel;
            m_events = GetServiceEvents();
            foreach (var template in m_events)
            {
                Channel.EventManager.subscribe(template, this);
            }
        }

        protected TProxy ServiceProxy { get; }

        protected DWebChannel Channel { get; }

        protected abstract List<EventTemplate> GetServiceEvents();

        public abstract void OnDWebEvent(AbstractServerDataEvent evt);

        public void notify(AbstractServerDataEvent evt)
        {
            OnDWebEvent(evt);
        }

        protected void HandleException(Exception e)
        {
            // Logs only the message at error level, without the stack trace.
            CLogger.Error(GetType(), e.Message);
        }

        public virtual void Dispose()
        {
            foreach (var template in m_events)
            {
                // When the event manager is null, unsubscribing is skipped.
                Channel.EventManager?.unsubscribe(template, this);
            }
        }
    }
}
