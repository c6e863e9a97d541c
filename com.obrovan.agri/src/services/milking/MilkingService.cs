/*
 * Client-side milking service. Each public operation logs through CLogger and then forwards to
 * MilkingServiceProxy, which runs the matching remote request over the DWeb channel. The proxy is
 * created once in the constructor and handed to the base class, which exposes it as ServiceProxy.
 * Incoming server events arrive in OnDWebEvent, which wraps MilkingChangedEvent and
 * MilkDataChangedEvent in EventArgs and raises MilkingChanged or MilkDataChanged. GetServiceEvents
 * gives the base class one template for each of these two event types.
 */
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;
using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.dweb.interfacing;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.Rpc.Method.Milking;

namespace com.obrovan.agri.services.milking
{
    public class MilkingService : BaseDWebService<MilkingServiceProxy>, IMilkingService, IDisposable
    {

        /// <summary>
        /// MilkingChanged
        /// </summary>
        public event MilkingChangedEventHandler MilkingChanged;

        /// <summary>
        /// Raised from OnDWebEvent for each MilkDataChangedEvent, with handlers receiving
        /// MilkDataChangedEventArgs.
        /// </summary>
        public event MilkDataChangedEventHandler MilkDataChanged;


        /// <summary>
        /// Constructor
        /// </summary>
        public MilkingService()
            : this(DWebChannel.GetChannel())
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel"></param>
        public MilkingService(DWebChannel channel)
            : base(new MilkingServiceProxy(channel))
        { }

        /// <summary>
        /// Javadoc from com.obrovan.dweb.services
        /// </summary>
        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
            // The two type checks are separate ifs rather than else-if. An event that matches
            // neither type is ignored.
            if (evt is MilkingChangedEvent)
            {
                // The args object is built before the subscriber check, so it is created even when
                // no handler is attached.
                MilkingChangedEventArgs eventArgs = new MilkingChangedEventArgs((MilkingChangedEvent)evt);


                // Without this null check, raising the event with no subscribers would throw.
                // Handlers run synchronously, with this service as sender.
                if (MilkingChanged != null)
                    MilkingChanged(this, eventArgs);
            }

            if (evt is MilkDataChangedEvent)
            {
                MilkDataChangedEventArgs eventArgs = new MilkDataChangedEventArgs((MilkDataChangedEvent)evt);


                // Same pattern as MilkingChanged: raising is skipped when no handler is
                // subscribed.
                if (MilkDataChanged != null)
                    MilkDataChanged(this, eventArgs);
            }

        }

        /// <summary>
        /// Each template is built from a fresh, empty event instance. The list holds exactly two
        /// entries: MilkData first, then Milking.
        /// </summary>
        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>()
            {
			     new EventTemplate(new MilkDataChangedEvent()),
                new EventTemplate(new MilkingChangedEvent())
			};
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public Milking AddMilking(Milking milking)
        {
            // Logging happens before the remote call, so the entry appears even if the call fails.
            // The milking is concatenated into the message through its string conversion.
            CLogger.Info(this.GetType(), "Adding milking " + milking);
            return ServiceProxy.addMilking(milking);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public Milking ModifyMilking(Milking milking)
        {
            // Returns the Milking that the proxy decodes from the server reply, not the instance
            // passed in.
            CLogger.Info(this.GetType(), "Modifing milking" + milking);
            return ServiceProxy.modifyMilking(milking);
        }

        public Milking GetLastMilking(int AnimalID)
        {
            // Logs the animal id only. The result is whatever the proxy decodes for that animal.
            CLogger.Info(this.GetType(), "AnimalID " + AnimalID);
            return ServiceProxy.getLastMilking(AnimalID);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public List<Milking> GetMilkingsForAnimal(int AnimalID)
        {
            CLogger.Info(this.GetType(), "AnimalID " + AnimalID);
            return ServiceProxy.getMilkingsForAnimal(AnimalID);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public List<Milking> GetMilkingsForAnimalSince(int AnimalID, DateTime dateVisit)
        {
            CLogger.Info(this.GetType(), "AnimalID " + AnimalID);
            // The date goes to the server unchanged. Only the animal id appears in the log.
            return ServiceProxy.getMilkingsForAnimalSince(AnimalID, dateVisit);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public List<Milking> GetMilkings(DateTime DateVisit)
        {
            // Logs an empty message, so only the service type is recorded, not the date.
            CLogger.Info(this.GetType(), "");
            return ServiceProxy.getMilkings(DateVisit);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void Clear()
        {
            CLogger.Info(this.GetType(), "");
            // Sends a request with no arguments and returns nothing.
            ServiceProxy.clear();
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void RemoveMilkings(int AnimalID)
        {
            CLogger.Info(this.GetType(), "");
            // Targets every milking of the animal, while RemoveMilking also narrows by visit date.
            ServiceProxy.removeMilkings(AnimalID);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void RemoveMilking(int AnimalID, DateTime DateVisit)
        {
            CLogger.Info(this.GetType(), "");
            ServiceProxy.removeMilking(AnimalID, DateVisit);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void AddMilkData(MilkData Setting)
        {
            CLogger.Info(this.GetType(), "");
            // Unlike AddMilking, nothing is returned to the caller.
            ServiceProxy.addMilkData(Setting);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public MilkData GetMilkData(int AnimalID)
        {
            CLogger.Info(this.GetType(), "");
            return ServiceProxy.getMilkData(AnimalID);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void ModifyMilkData(MilkData Setting)
        {
            CLogger.Info(this.GetType(), "");
            // The proxy picks one of two remote requests based on the channel version.
            ServiceProxy.modifyMilkData(Setting);
        }

        /// <summary>
        /// Javadoc from com.obrovan.agri.interfacing.IMilkingService
        /// </summary>
        public void RemoveMilkData(int AnimalID)
        {
            CLogger.Info(this.GetType(), "");
            ServiceProxy.removeMilkData(AnimalID);
        }
    }
}
