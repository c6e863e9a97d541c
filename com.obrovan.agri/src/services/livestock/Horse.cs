/*
 * Horse is the Animal kind that also carries a back gate state, OPEN or CLOSED. Both equality
 * checks require a Horse on the other side and an equal State before the shared base comparison
 * runs. State takes no part in the hash, which stays AnimalID only; this still agrees with Equals
 * because equal horses have equal ids.
 */
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(Serializer.Services.Livestock.HorseConverter))]
    public class Horse : Animal
    {
        public enum BackgateState
        {
            /// <summary>
            /// CLOSED is the first member and so the default value, which means a new Horse starts
            /// with State CLOSED.
            /// </summary>
            CLOSED,
            OPEN
        }

        public Horse()
        {

        }
        public BackgateState State { get; set; }

        /// <summary>
        /// Create horse with known horse id. Typical for create horse on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Id horse</param>
        /// <param name="groupType">Group type</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Horse(int animalID, GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupType, groupID, userNumber, lifeNumber)
        {
        }

        /// <summary>
        /// Create horse with known horse id. Typical for create horse on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Id horse</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        public Horse(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {
        }

        public override bool Equals(object obj)
        {
            if (obj is Horse)
            {
                Horse horse = (Horse) obj;
                // State is checked first. The base Equals then checks the exact runtime type and
                // the location fields.
                return State == horse.State && base.Equals(obj);
            }
            return false;
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            if (obj is Horse)
            {
                Horse horse = (Horse)obj;
                // The same State check applies, followed by the base comparison that skips
                // location.
                return State == horse.State && base.EqualsIgnoreLocation(obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
