/*
 * Carries one change to an animal record: a type code, the animal before and after, and record
 * ids, serialized through a custom JSON converter. Equality adds type and both animal states to
 * the base event check.
 */
using com.obrovan.agri.Serializer.Services.Livestock;
using Newtonsoft.Json;
using System;
using com.obrovan.dweb.io;

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(AnimalChangedEventConverter))]
    internal class AnimalChangedEvent : AbstractServerDataEvent 
    {
        /// <summary>
        /// Codes stored in Type for add, modify and remove.
        /// </summary>
        public const int ANIMAL_ADDED = 8;
        public const int ANIMAL_MODIFIED = 9;
        public const int ANIMAL_REMOVED = 10;

        private int m_type;
        private Animal m_oldAnimal;
        private Animal m_newAnimal;
        /// <summary>
        /// Ids are never compared in Equals, so events differing only in ids are equal.
        /// </summary>
        private int[] m_ids;

        public Animal OldAnimal
        {
            get { return m_oldAnimal; }
            internal set { this.m_oldAnimal = value; }
        }

        public Animal NewAnimal
        {
            get { return m_newAnimal; }
            internal set { this.m_newAnimal = value; }
        }

        public int Type
        {
            get { return m_type; }
            internal set { this.m_type = value; }
        }

        public int[] Ids
        {
            get { return m_ids; }
            internal set { this.m_ids = value; }
        }

        public override bool Equals(object o)
        {
            if (o is AnimalChangedEvent)
            {
                AnimalChangedEvent a = (AnimalChangedEvent)o;
                // Animals are compared null-safely: two nulls match, and null against non-null
                // never does.
                if (base.Equals(o) && m_type == a.m_type && (m_oldAnimal == null ? a.m_oldAnimal == null : m_oldAnimal.Equals(a.m_oldAnimal))
                        && (m_newAnimal == null ? a.m_newAnimal == null : m_newAnimal.Equals(a.m_newAnimal)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Only base state feeds the hash; type and animals don't affect it.
            return base.GetHashCode();
        }
    }
}
