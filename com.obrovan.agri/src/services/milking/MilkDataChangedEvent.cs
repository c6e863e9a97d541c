/*
 * Carries a changed MilkData record as a server data event, serialized by
 * MilkDataChangedEventConverter. Its equality combines the base event's equality with a null-aware
 * comparison of the carried MilkData.
 */
using com.obrovan.agri.Serializer.Services.Milking;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;
using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.services.milking
{
    [Serializable, JsonConverter(typeof(MilkDataChangedEventConverter))]
    public class MilkDataChangedEvent : AbstractServerDataEvent
    {
        private MilkData m_milkData;

        public MilkDataChangedEvent()
        { }

        public MilkData milkData
        {
            get
            { return m_milkData; }
            internal set
            { m_milkData = value; }
        }


        public override bool Equals(object o)
        {
            if (o is MilkDataChangedEvent)
            {
                MilkDataChangedEvent other = (MilkDataChangedEvent)o;

                // Equal only when base.Equals holds and either both milkData are null or this
                // milkData's Equals accepts the other one.
                if (base.Equals(other))
                    if (m_milkData != null)
                        return m_milkData.Equals(other.m_milkData);
                    else
                        return other.m_milkData == null;
                else
                    return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash comes from the base event alone, so two events that differ only in milkData
            // get the same hash.
            return base.GetHashCode();
        }
    }
}
