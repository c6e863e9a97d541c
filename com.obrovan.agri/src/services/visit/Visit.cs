/*
 * Holds one visit: its own ID, an animal ID, a station ID and optional start and end times. It is
 * serialized by VisitConverter, and its time setters keep only whole seconds.
 */
using System;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Visit;
using com.obrovan.dweb.io;

namespace com.obrovan.agri.services.visit {
    
    /// <summary>
    /// The JsonConverter attribute makes Newtonsoft use VisitConverter for this type, including for
    /// the List&lt;Visit&gt; that the proxy reads.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(VisitConverter))]
    public class Visit : AbstractServerDataObject
    {
        private int m_ID;
        private int m_animalId;
        private int m_stationId;
        private DateTime? m_startTime;
        private DateTime? m_endTime;

        public Visit() { }

        /// <summary>
        /// This constructor requires a start time and stores both times directly in the fields, so
        /// unlike the setters it keeps any fraction of a second.
        /// </summary>
        public Visit(int id, int animalId, int stationId, DateTime startTime, DateTime? endTime) : this()
        {
            m_ID = id;
            m_animalId = animalId;
            m_stationId = stationId;
            m_startTime = startTime;
            m_endTime = endTime;
        }

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        
        public int AnimalID
        {
            get { return m_animalId; }
            set { m_animalId = value; }
        }
        
        public int StationID
        {
            get { return m_stationId; }
            set { m_stationId = value; }
        }

        public DateTime? StartTime
        {
            get { return m_startTime; }
            set
            {
                // Rebuilding the value from its parts drops milliseconds and leaves the Kind
                // Unspecified, so 10:15:30.750 becomes 10:15:30.
                if (value != null)
                {
                    var startTime = value.Value;
                    m_startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour,
                        startTime.Minute, startTime.Second);
                }
                else
                {
                    m_startTime = null;
                }
            }
        }

        public DateTime? EndTime
        {
            get { return m_endTime; }
            set
            {
                if (value != null)
                {
                    var endTime = value.Value;
                    m_endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute,
                        endTime.Second);
                }
                else
                {
                    m_endTime = null;
                }
            }
        }

        /// <summary>
        /// Two visits are equal when all five fields match. A Visit is never equal to an object of
        /// another type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Visit)
            {
                var visit = (Visit) obj;
                return (m_ID == visit.m_ID && m_animalId == visit.m_animalId && m_stationId == visit.m_stationId &&
                        (m_startTime == null ? visit.m_startTime == null : m_startTime.Equals(visit.m_startTime)) &&
                        (m_endTime == null ? visit.m_endTime == null : m_endTime.Equals(visit.m_endTime)));
            }
            return false;
        }

        /// <summary>
        /// Visits that are equal always share an ID, so hashing on the ID alone stays consistent
        /// with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return m_ID;
        }
    }
}
