/*
 * Wraps the shared DWebChannel in a designer Component. URL, user and password are set as
 * properties, and Connect replaces any held channel with a new one created through
 * DWebChannel.Create. The channel's discovery event is forwarded to Discovered subscribers, and
 * each is called on its own UI thread when its target requires invoke. Channel can also adopt an
 * already existing shared channel lazily. Disposal and finalization detach the handler and dispose
 * the channel.
 */
using System;
using System.ComponentModel;

namespace com.obrovan.dweb.interfacing
{
    public class DWebChannelComponent : Component
    {
        private System.ComponentModel.IContainer components;

        DWebChannel channel;
        private int section;
        private Uri m_Uri;
        private string m_User;
        private string m_Password;
        private readonly object eventLock = new object();

        /// <summary>
        /// Add and remove are explicit so they share eventLock with InvocationList, which reads a
        /// snapshot of the delegate under the same lock.
        /// </summary>
        public event DiscoveredDelegate Discovered
        {
            add
            {
                lock (eventLock)
                {
                    this.discoveredDelegate += value;
                }
            }
            remove
            {
                lock (eventLock)
                {
                    this.discoveredDelegate -= value;
                }
            }
        }

        /// <summary>
        /// Created once in InitializeComponent, which both constructors call. The same instance is
        /// used for every += and -=, so removal from the channel's event matches.
        /// </summary>
        private DWebChannel.DWebDiscoveryEventHandler handler;
        private DiscoveredDelegate discoveredDelegate;

        public DWebChannelComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The finalizer also releases the channel, so a component that is never disposed still
        /// detaches and disposes it when collected.
        /// </summary>
        ~DWebChannelComponent()
        {
            ReleaseChannel();
        }

        public DWebChannelComponent(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// ReleaseChannel runs whether or not disposing is true, matching the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ReleaseChannel();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Accepts 0 to 50 inclusive and throws on anything else, leaving the previous value in
        /// place.
        /// </summary>
        public int Section
        {
            get { return this.section; }
            set
            {
                if (value < 0 || value > 50)
                {
                    throw new System.Exception("Invalid section specified 0..50");
                }
                this.section = value;
            }
        }

        public Uri URL
        {
            get { return m_Uri; }
            set
            {
                m_Uri = value;
            }
        }

        public string User
        {
            get { return m_User; }
            set
            {
                m_User = value;
            }
        }

        public string Password
        {
            get { return m_Password; }
            set
            {
                m_Password = value;
            }
        }

        public void Connect()
        {
            Initialize();
        }

        /// <summary>
        /// Always drops the current channel first. A new one is created only when URL, user and
        /// password are all non-null, so a missing value leaves the component with no channel.
        /// </summary>
        private void Initialize()
        {
            ReleaseChannel();
            if (m_Uri != null && m_User != null && m_Password != null)
            {
                channel = DWebChannel.Create(m_Uri, m_User, m_Password);
                if (channel != null)
                {
                    channel.DWebDiscoveryChanged += handler;
                }
            }
        }

        /// <summary>
        /// The handler is removed before disposal so the disposed channel cannot call back into
        /// this component. Exceptions are ignored, and channel is set to null only when disposal
        /// succeeds.
        /// </summary>
        public void ReleaseChannel()
        {
            if (channel != null)
            {
                try
                {
                    channel.DWebDiscoveryChanged -= handler;
                    channel.Dispose();
                    channel = null;
                }
                catch (Exception e)
                {
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.handler = new DWebChannel.DWebDiscoveryEventHandler(this.DWebDiscovered);
        }

        /// <summary>
        /// When no channel is held, this adopts the shared one from DWebChannel.GetChannel and
        /// hooks the handler. If none exists, the exception is swallowed and null is returned, so
        /// callers must check.
        /// </summary>
        public DWebChannel Channel
        {
            get
            {
                if (channel == null)
                {
                    try
                    {
                        this.channel = DWebChannel.GetChannel();
                        if (channel != null)
                        {
                            channel.DWebDiscoveryChanged += handler;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

                return this.channel;
            }
        }

        private void DWebDiscovered(object sender, DWebDiscoveryChangedEventArgs e)
        {
            // Only the new discovered flag is forwarded; the previous state carried by the event
            // args is dropped.
            InvocationList(new object[] { e.Discovered });
        }

        /// <summary>
        /// The delegate is copied under the lock and invoked outside it, so subscribers added or
        /// removed meanwhile do not affect this round. Handlers whose target implements
        /// ISynchronizeInvoke and needs invoke get an asynchronous BeginInvoke. The rest run
        /// synchronously on the calling timer thread, one after another.
        /// </summary>
        private void InvocationList(object[] parameters)
        {
            DiscoveredDelegate localCopy;

            lock (eventLock)
            {
                localCopy = discoveredDelegate;
            }
            if (localCopy != null)
            {
                Delegate[] eventHandlers = localCopy.GetInvocationList();
                foreach (Delegate handler in eventHandlers)
                {
                    if (handler != null)
                    {
                        ISynchronizeInvoke syncer = handler.Target as ISynchronizeInvoke;
                        if (syncer != null && syncer.InvokeRequired)
                        {
                            syncer.BeginInvoke(handler, parameters);
                        }
                        else
                        {
                            handler.DynamicInvoke(parameters);
                        }
                    }
                }
            }
        }
    }
}
