/*
 * A thin RPC client for the activity service. Each method builds an RPC method object from its
 * arguments, sends it through Connection.Invoke and, where a result is expected, converts the
 * returned token with ToObject into a list of activities, history items or summaries. Two methods
 * add logic on the client side: a fallback for older channels and a search over several lactivator
 * types in order.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.activity;
using com.obrovan.agri.activity.domain;
using com.obrovan.agri.Rpc.Methods.Activity;
using com.obrovan.agri.identifier;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.activity
{
    public sealed class ActivityServiceProxy : BaseDWebServiceProxy
    {

        public ActivityServiceProxy(DWebChannel channel) : base(channel)
        {
        }
        #region "Activity implementation of activity.proto file"
        public void clear (int type)
        {
            // Any value that Invoke returns is discarded.
            Connection.Invoke(new Clear(type));
        }

        public List<Activity> getActivitiesForResponder(Responder responder, int type)
        {
            return Connection.Invoke(new GetActivitiesForResponder(responder, type)).ToObject<List<Activity>>();
        }

        public List<Activity> getActivities(int animalId, int type)
        {
            return Connection.Invoke(new GetActivities(animalId, type)).ToObject<List<Activity>>();
        }

        /// <summary>
        /// Channels below version 597 do not get the since-query. They get every activity of the
        /// animal instead, so a channel at 596 ignores startTime.
        /// </summary>
        public List<Activity> getActivitiesSince(int animalId, DateTime startTime) {
            if (Channel.Version >= 597)
            {
                return Connection.Invoke(new GetActivitiesSince(animalId, startTime)).ToObject<List<Activity>>();
            }

            return this.getActivities(animalId, (int) TypeActivity.ALL);
        }

        /// <summary>
        /// This can take up to three round trips. If the neck list is empty and the leg list has
        /// two entries, the leg list is returned. If all three lists are empty, the INTIME result,
        /// which is also empty, is returned.
        /// </summary>
        public List<Activity> getLactivatorData(int animalId)
        {
            var neckRealtime = getLactivatorData(animalId, LactivatorActivityTypes.NECK_REALTIME);
            if (neckRealtime.Count > 0)
            {
                return neckRealtime;
            }

            var legRealtime = getLactivatorData(animalId, LactivatorActivityTypes.LEG_REALTIME);
            if (legRealtime.Count > 0)
            {
                return legRealtime;
            }

            return getLactivatorData(animalId, LactivatorActivityTypes.INTIME);
        }

        public List<Activity> getLactivatorData(int animalId, LactivatorActivityTypes type)
        {
	        return Connection.Invoke(new GetLactivatorData(animalId, (int)type)).ToObject<List<Activity>>();
        }

        public void removeActivitiesForResponder(Responder responder)
        {
            Connection.Invoke(new RemoveActivitiesForResponder(responder));
        }

        public List<HeatDetectionHistoryItem> getHeatDetectionHistoryItems(int AnimalID)
        {
            return Connection.Invoke(new GetHeatDetectionHistoryItems(AnimalID, true)).ToObject<List<HeatDetectionHistoryItem>>();
        }

        public List<ActivityAnimalSummary> getLegActivityAnimalSummariesWithPhysicalGroupingAverages(int AnimalID, DateTime start,
            DateTime end)
        {
            return Connection.Invoke(new GetLegActivityAnimalSummariesWithPhysicalGroupingAverages(AnimalID, start, end)).ToObject<List<ActivityAnimalSummary>>();
        }
        #endregion
    }
}
