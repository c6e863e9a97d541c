/*
 * Holds a gate status change read from the server: a behaviour name, an integer state and the host
 * it came from. The setters are internal, so code in this assembly, such as its JSON converter,
 * fills the values and outside code can only read them.
 */
using System;
using com.obrovan.agri.Serializer.Common.Events;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;
using Newtonsoft.Json;

namespace com.obrovan.agri.common.events
{
    [Serializable]
    [JsonConverter(typeof(GateStatusChangeEventConverter))]
    public class GateStatusChangeEvent : AbstractServerDataEvent
    {
        private int m_State;
        private string m_name;
        private HostName m_host;

        public GateStatusChangeEvent()
        {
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

        /// <summary>
        /// Keeps the int exactly as the "status" key gave it; this class enforces no range.
        /// </summary>
        public int State
        {
            get => m_State;
            internal set => m_State = value;
        }
    }
}
