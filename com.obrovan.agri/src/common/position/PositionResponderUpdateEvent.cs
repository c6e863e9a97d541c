/*
 * Describes a position update linked to a responder, with a behaviour name and a host. Position
 * and Identifier have public setters, while the name and host can only be set from inside this
 * assembly.
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Common.Position;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;
using Newtonsoft.Json;

namespace com.obrovan.agri.common.position
{
    [Serializable]
    [JsonConverter(typeof(PositionResponderUpdateEventConverter))]
    public class PositionResponderUpdateEvent : AbstractServerDataEvent
    {
        private int m_Position;
        private Responder m_Identifier;

        private string m_name;
        private HostName m_host;

        /// <summary>
        /// Identifier starts as an empty Responder whose byte array is null, so its IsValid is
        /// false and its string form is "" until a value is set.
        /// </summary>
        public PositionResponderUpdateEvent()
        {
            m_Identifier = new Responder();
        }

        public int Position
        {
            get => m_Position;
            set => m_Position = value;
        }

        public Responder Identifier
        {
            get => m_Identifier;
            set => m_Identifier = value;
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
