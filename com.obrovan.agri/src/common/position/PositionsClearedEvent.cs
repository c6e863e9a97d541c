/*
 * Describes a clearing of positions: a first position, a count, a behaviour name and a host. All
 * setters are internal, so only code in this assembly can fill an instance; other code reads it.
 */
using System;
using com.obrovan.agri.Serializer.Common.Position;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;
using Newtonsoft.Json;

namespace com.obrovan.agri.common.position
{
    [Serializable]
    [JsonConverter(typeof(PositionsClearedEventConverter))]
    public class PositionsClearedEvent : AbstractServerDataEvent
    {
        private int m_FirstPosition;
        private int m_NoOfPositions;
        private string m_name;
        private HostName m_host;

        public PositionsClearedEvent()
        {
        }

        /// <summary>
        /// StartPosition reads and writes the field m_FirstPosition; the two names refer to the
        /// same value.
        /// </summary>
        public int StartPosition
        {
            get => m_FirstPosition;
            internal set => m_FirstPosition = value;
        }

        public int NoOfPositions
        {
            get => m_NoOfPositions;
            internal set => m_NoOfPositions = value;
        }

        public string BehaviourName
        {
            get => m_name;
            internal set => m_name = value;
        }

        public HostName HostName
        {
            get => m_host;
            internal set => m_host = value;
        }
    }
}
