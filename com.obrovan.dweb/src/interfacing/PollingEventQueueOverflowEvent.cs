/*
 * An event that carries a maximum queue size value, serialised by its own converter and compared
 * by that size alone.
 */
using System;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Serializer.Interfacing;
using Newtonsoft.Json;

namespace com.obrovan.dweb.interfacing
{
    [JsonConverter(typeof(PollingEventQueueOverflowEventConverter))]
    public class PollingEventQueueOverflowEvent : AbstractServerDataEvent
    {
        private int m_maximum_queue_size;

        public PollingEventQueueOverflowEvent()
        {
            // -1 marks a size that has not been set. Only code in this assembly can change it,
            // through the internal setter.
            this.m_maximum_queue_size = -1;
        }
        public int MaximumQueueSize
        {
            get { return this.m_maximum_queue_size; }
            internal set { this.m_maximum_queue_size = value; }
        }
        /// <summary>
        /// Only the size is compared, so any two such events with equal sizes are equal. Null or an
        /// object of another type gives false.
        /// </summary>
        public override Boolean Equals(Object o)
        {
            if (o is PollingEventQueueOverflowEvent)
            {
                PollingEventQueueOverflowEvent evc = (PollingEventQueueOverflowEvent)o;
                return this.m_maximum_queue_size == evc.m_maximum_queue_size;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return this.m_maximum_queue_size.GetHashCode();
        }
    }
}
