/*
 * A server-pushed event carrying an activity type code, the responder involved and the affected
 * Activity. The JsonConverter attribute sends its JSON through ActivityChangedEventConverter. The
 * setters are internal, so code outside this assembly can only read the values. ActivityService
 * uses a blank instance as its event template and turns received instances into
 * ActivityChangedEventArgs.
 */
using System;
using com.obrovan.agri.activity;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;
using com.obrovan.agri.identifier;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.activity
{
    [JsonConverter(typeof(Serializer.Services.Activity.ActivityChangedEventConverter))]
    class ActivityChangedEvent : AbstractServerDataEvent
    {
        int m_type;
        Responder m_responder;
        Activity m_activity;

        /// <summary>
        /// A parameterless constructor is needed both for the blank event template in
        /// ActivityService and for the converter's object initializer.
        /// </summary>
        public ActivityChangedEvent()
        {
        }

        public int Type 
        { 
            internal set { m_type = value; } 
            get { return m_type; }
        }

        public Responder Responder 
        { 
            internal set { m_responder = value; } 
            get { return m_responder; }
        }

        public Activity Activity 
        { 
            internal set { m_activity = value; } 
            get { return m_activity; }
        }

        /// <summary>
        /// Two events are equal only if the base data is equal and the type, responder and activity
        /// also match. A null member equals only another null member.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o is ActivityChangedEvent)
            {
                ActivityChangedEvent a = (ActivityChangedEvent)o;
                return base.Equals(o) &&
                    m_type == a.m_type &&
                    (m_responder == null ? a.m_responder == null : m_responder.Equals(a.m_responder)) &&
                    (m_activity == null ? a.m_activity == null : m_activity.Equals(a.m_activity));
            }
            else
                return false;
        }

        /// <summary>
        /// Only base state goes into the hash. Events that are equal here are also equal at the
        /// base level, so equal events still hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
