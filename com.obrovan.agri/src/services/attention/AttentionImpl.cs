/*
 * Data object for one attention on an animal: its id, animal id, type code, start time, expiry
 * time, checked flag and item id. Constructors chain down to the two full constructors, and the
 * expiry is either given directly or computed by ExpireTime as a number of hours after the
 * timestamp. Equals compares every field, and GetHashCode mixes a subset of them.
 * AttentionImplConverter handles its JSON form.
 */
using System;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.attention
{
    [Serializable]
    [JsonConverter(typeof(com.obrovan.agri.Serializer.Services.Attention.AttentionImplConverter))]
    public class AttentionImpl : com.obrovan.dweb.io.AbstractServerDataObject
    {
        /// <summary>
        /// Marks an unset animal id or type, and as an expire time it means an expiry of
        /// DateTime.MinValue.
        /// </summary>
        private const int UNDEFINED = -1;
        /// <summary>
        /// A number of hours; ExpireTime passes it to TimeSpan as the hours part.
        /// </summary>
        private const int DEFAULT_EXPIRE_TIME = 24;
        protected Int32 m_ID;

        protected Int32 m_animalID;

        protected Int32 m_type;

        protected DateTime? m_timestamp;

        protected DateTime? m_expireTimestamp;

        protected bool m_checked;

        protected Int32 m_itemID;

        /// <summary>
        /// Internal, so it is set only within this assembly, for example by the converter.
        /// </summary>
        internal Int32 ItemId
        {
            get { return m_itemID; }
            set { m_itemID = value; }
        }


        /// <summary>
        /// Chains with animal id and type -1 and timestamp DateTime.MinValue, so the expiry becomes
        /// DateTime.MinValue plus 24 hours.
        /// </summary>
        public AttentionImpl() : this(UNDEFINED)
        {
        }

        public AttentionImpl(int type) : this(UNDEFINED, type)
        {
        }

        public AttentionImpl(int animalId, int type) : this(animalId, type, DateTime.MinValue, DEFAULT_EXPIRE_TIME, false) // default expire time is 24h
        {
        }

        public AttentionImpl(int animalId, int type, DateTime timestamp) : this(animalId, type, timestamp, DEFAULT_EXPIRE_TIME, false)
        {
        }

        public AttentionImpl(int animalId, int type, DateTime timestamp, int expireTime) : this(animalId, type, timestamp, expireTime, false) // default
        {
        }

        public AttentionImpl(int animalId, int type, DateTime timestamp, bool check) : this(animalId, type, timestamp, DEFAULT_EXPIRE_TIME, check)
        {
        }

        public AttentionImpl( int animalid, int type, DateTime timestamp, DateTime expireTimestamp ) : this(animalid, type, timestamp, expireTimestamp, false)
        {
        }

        /// <summary>
        /// Timestamp must be set before ExpireTime, because ExpireTime reads m_timestamp.Value;
        /// swapping the two lines would throw on the null timestamp.
        /// </summary>
        public AttentionImpl(int animalId, int type, DateTime timestamp, int expireTime, bool check)
        {
            m_animalID = animalId;
            m_type = type;
            Timestamp = timestamp;
            ExpireTime(expireTime);
            m_checked = check;
        }

        /// <summary>
        /// The expiry is stored as given, with no check that it is later than the timestamp.
        /// </summary>
        public AttentionImpl(int animalId, int type, DateTime timestamp, DateTime expireTimestamp, bool check)
        {
            m_animalID = animalId;
            m_type = type;
            Timestamp = timestamp;
            ExpireTimestamp = expireTimestamp;
            m_checked = check;
        }

        public Int32 ID
        {
            get { return m_ID; }
            set { this.m_ID = value; }
        }

        public Int32 AnimalID
        {
            get { return m_animalID; }
            set { this.m_animalID = value; }
        }

        public Int32 AttentionType
        {
            get { return m_type; }
            set { this.m_type = value; }
        }

        public DateTime? Timestamp
        {
            get { return m_timestamp; }
            set { this.m_timestamp = value; }
        }

        public DateTime? ExpireTimestamp
        {
            get { return m_expireTimestamp; }
            set { this.m_expireTimestamp = value; }
        }

        public bool Checked
        {
            get { return m_checked; }
            set { this.m_checked = value; }
        }

        /// <summary>
        /// Passing -1 sets the expiry to DateTime.MinValue; any other value is added to the
        /// timestamp in hours. For example, 24 on a timestamp T gives T plus one day, and a
        /// negative value other than -1 puts the expiry before T. If the timestamp is null, .Value
        /// throws InvalidOperationException, and a sum beyond DateTime.MaxValue throws as well.
        /// </summary>
        public void ExpireTime(int expireTime)
        {
            if (expireTime == UNDEFINED)
            {
                ExpireTimestamp = DateTime.MinValue;
            }
            else
            {
                ExpireTimestamp = m_timestamp.Value + new TimeSpan(0, expireTime, 0, 0);
            }
        }

        /// <summary>
        /// Mixes checked, expiry, animal id, timestamp and type with the multiplier 31. Since
        /// Equals compares all these and more, equal objects still get equal hashes. ID and item id
        /// do not affect the hash, and in an unchecked context the products can wrap around.
        /// </summary>
        public override int GetHashCode()
        {
            const int prime = 31;
            int resultReflectHashCode = 0;
            // Distinct constants for true and false, so the flag changes the hash.
            resultReflectHashCode = prime*resultReflectHashCode + (m_checked ? 1231 : 1237);
            resultReflectHashCode = prime*resultReflectHashCode + ((m_expireTimestamp == null) ? 0 : m_expireTimestamp.GetHashCode());
            resultReflectHashCode = prime*resultReflectHashCode + m_animalID;
            resultReflectHashCode = prime*resultReflectHashCode + ((m_timestamp == null) ? 0 : m_timestamp.GetHashCode());
            resultReflectHashCode = prime*resultReflectHashCode + m_type;
            return resultReflectHashCode;
        }

        /// <summary>
        /// Two attentions are equal only when their checked flag, expiry, animal id, item id,
        /// timestamp, type and ID all match. Nullable times are equal when both are null or hold
        /// the same value.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A reference match returns true at once.
            if (this == obj)
            {
                return true;
            }
            // A null argument fails the is test and yields false, and a subclass instance passes.
            if (!(obj is AttentionImpl))
            {
                return false;
            }
            AttentionImpl other = (AttentionImpl)obj;
            if (m_checked != other.m_checked)
            {
                return false;
            }
            if (m_expireTimestamp == null)
            {
                if (other.m_expireTimestamp != null)
                {
                    return false;
                }
            }
            else if (!m_expireTimestamp.Equals(other.m_expireTimestamp))
            {
                return false;
            }
            if (m_animalID != other.m_animalID)
            {
                return false;
            }
            if (m_itemID != other.m_itemID)
            {
                return false;
            }
            if (m_timestamp == null)
            {
                if (other.m_timestamp != null)
                {
                    return false;
                }
            }
            else if (!m_timestamp.Equals(other.m_timestamp))
            {
                return false;
            }
            if (m_expireTimestamp == null)
            {
                if (other.m_expireTimestamp != null)
                {
                    return false;
                }
            }
            else if (!m_expireTimestamp.Equals(other.m_expireTimestamp))
            {
                return false;
            }
            if (m_type != other.m_type)
            {
                return false;
            }
            if (m_ID != other.m_ID)
            {
                return false;
            }
            return true;
        }
    }
}
