/*
 * Carries a changed Milking record as a server data event, serialized by
 * MilkingChangedEventConverter. Equality requires the base event to be equal and the carried
 * Milking to match, including when both are null.
 */
using com.obrovan.agri.Serializer.Services.Milking;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;
using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.services.milking
{
    [Serializable, JsonConverter(typeof(MilkingChangedEventConverter))]
    public class MilkingChangedEvent : AbstractServerDataEvent
    {
        private Milking m_milking;

        public MilkingChangedEvent()
        { }

        public Milking Milk
        {
            get
            { return m_milking; }
            internal set
            { m_milking = value; }
        }


        public override bool Equals(object o)
        {
            if (o is MilkingChangedEvent)
            {
                MilkingChangedEvent other = (MilkingChangedEvent)o;

                // A null m_milking matches only a null other.m_milking. Otherwise Milking.Equals
                // compares the fields one by one.
                if (base.Equals(other))
                    if (m_milking != null)
                        return m_milking.Equals(other.m_milking);
                    else
                        return other.m_milking == null;
                else
                    return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash comes from the base event alone, so Milking contents never change it.
            return base.GetHashCode();
        }
    }
}
