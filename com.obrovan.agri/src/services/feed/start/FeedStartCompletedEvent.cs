/*
 * Server event that carries an ID, a livestock level and a last reset time, each kept in a private
 * field with an internal setter. The constructor sets defaults of -1, UNDEFINED and 1970-01-01.
 * FeedStartCompletedEventConverter writes the time under start_time in UTC and reads it back in
 * local time.
 */
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;
using com.obrovan.agri.Serializer.Services.Feed.Start;

namespace com.obrovan.agri.services.feed.start {

    [System.Serializable] 
    [JsonConverter(typeof(FeedStartCompletedEventConverter))]
    public class FeedStartCompletedEvent : AbstractServerDataEvent {

        private const int VERSION = 1;
        private int m_ID;
        private LivestockLevel m_Level;
        private DateTime m_lastAdministrationResetDateTime;

        public FeedStartCompletedEvent() {
            m_ID = -1;
            m_Level = LivestockLevel.UNDEFINED;
            // This is the same 1970-01-01 fallback the converter uses for a null start_time, so a
            // missing time and a time that was never set look the same; the value's Kind is
            // Unspecified.
            m_lastAdministrationResetDateTime = new DateTime (1970, 1, 1);
        }

        public int ID {
            get {
                return m_ID;
            }
            internal set {
                m_ID = value;
            }
        }

        public LivestockLevel Level {
            get {
                return m_Level;
            }
            internal set {
                m_Level = value;
            }
        }

        /// <summary>
        /// The property name differs from its field m_lastAdministrationResetDateTime, and the
        /// converter stores this value under the start_time key.
        /// </summary>
        public DateTime dateLastResetDateTime {
            get {
                return m_lastAdministrationResetDateTime;
            }
            internal set {
                m_lastAdministrationResetDateTime = value;
            }
        }
    }
}
