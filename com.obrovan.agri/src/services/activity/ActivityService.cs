/*
 * The public activity API. Most calls log and then forward to ActivityServiceProxy, turning the
 * TypeActivity enum into an int on the way. Incoming changes arrive through OnDWebEvent, which
 * repackages them as ActivityChangedEventArgs and raises the ActivityChanged event.
 * GetServiceEvents lists the event type the service expects. The parameterless constructor uses
 * the channel from DWebChannel.GetChannel().
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Activity;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;
using com.obrovan.dweb.interfacing;
using com.obrovan.agri.activity.domain;
using com.obrovan.agri.activity;

namespace com.obrovan.agri.services.activity
{
    public class ActivityService : BaseDWebService<ActivityServiceProxy>
    {
        public delegate void ActivityChangedEventHandler (object sender, ActivityChangedEventArgs pe);

        public event ActivityChangedEventHandler ActivityChanged;

        public ActivityService() : this(DWebChannel.GetChannel())
        {
        }

        public ActivityService(DWebChannel channel) : base(new ActivityServiceProxy(channel))
        {
        }

        /// <summary>
        /// The single template is a blank ActivityChangedEvent. It names the one kind of server
        /// event this service handles.
        /// </summary>
        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>
            {
                new EventTemplate(new ActivityChangedEvent())
            };
        }

        public void Clear(TypeActivity Type)
        {
            CLogger.Info(GetType(), "");
            ServiceProxy.clear((int)Type);
        }

        public List<Activity> GetActivitiesForResponder(Responder Responder, TypeActivity Type)
        {
            CLogger.Info(GetType(), "");
            return ServiceProxy.getActivitiesForResponder(Responder, (int)Type);
        }

        public List<Activity> GetActivities(int AnimalID, TypeActivity Type)
        {
            CLogger.Info(GetType(), "");
            return ServiceProxy.getActivities(AnimalID, (int)Type);
        }

        /// <summary>
        /// The proxy checks the channel version. On a channel older than 597 it returns all of the
        /// animal's activities and ignores StartTime.
        /// </summary>
        public List<Activity> GetActivitiesSince(int AnimalID, DateTime StartTime)
        {
            CLogger.Info(GetType(), "");

            return ServiceProxy.getActivitiesSince(AnimalID, StartTime);
        }

        /// <summary>
        /// DateStart, DateEnd and Attention are ignored. The call goes to the proxy overload that
        /// tries NECK_REALTIME, then LEG_REALTIME, then INTIME, and returns the first non-empty
        /// list.
        /// </summary>
        [Obsolete("Use GetLactivatorData(int, LactivatorActivityTypes) instead.")]
        public List<Activity> GetLactivatorData(int AnimalID, DateTime DateStart, DateTime DateEnd, bool Attention)
        {
	        CLogger.Info(GetType(), "");

	        return ServiceProxy.getLactivatorData(AnimalID);
        }

        public List<Activity> GetLactivatorData(int AnimalID, LactivatorActivityTypes Type)
        {
	        CLogger.Info(GetType(), "");

	        return ServiceProxy.getLactivatorData(AnimalID, Type);
        }

        public void RemoveActivitiesForResponder(Responder Responder)
        {
            CLogger.Info(GetType(), "");

            ServiceProxy.removeActivitiesForResponder(Responder);
        }

        public List<HeatDetectionHistoryItem> GetHeatDetectionHistoryItems(int AnimalID)
        {
            CLogger.Info(GetType(), "");

            return ServiceProxy.getHeatDetectionHistoryItems(AnimalID);
        }

        /// <summary>
        /// This is the only method here that does not log. It returns summaries that include the
        /// physical grouping averages.
        /// </summary>
        public List<ActivityAnimalSummary> getLegActivityAnimalSummaries(int AnimalID, DateTime StartDate, DateTime EndDate)
        {
            return ServiceProxy.getLegActivityAnimalSummariesWithPhysicalGroupingAverages(AnimalID, StartDate, EndDate);
        }

        /// <summary>
        /// Nothing is converted unless someone is subscribed. The cast expects an
        /// ActivityChangedEvent, so any other event type passed in throws InvalidCastException.
        /// </summary>
        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
            CLogger.Info(GetType(), "Activity event");
            if (ActivityChanged != null)
            {
                ActivityChangedEvent activityEvent = (ActivityChangedEvent)evt;

                ActivityChangedEventArgs args = new ActivityChangedEventArgs(activityEvent.Type, activityEvent.Responder, activityEvent.Activity);

                CLogger.Info(GetType(), "Activity event fired");

                ActivityChanged(this, args);
            }
        }
    }
}
