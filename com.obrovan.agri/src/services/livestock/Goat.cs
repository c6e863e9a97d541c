/*
 * Goat is the goat kind of Animal and carries no extra data. Its constructors forward everything
 * to the base class. Both equality checks first require the other object to be a Goat, and the
 * hash remains the base AnimalID value.
 */
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(Serializer.Services.Livestock.GoatConverter))]
    public class Goat : Animal
    {
        public Goat()
        {

        }

        /// <summary>
        /// Create goat with known goat id. Typical for create goat on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Goat id</param>
        /// <param name="groupType">Group type</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Goat(int animalID,GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupType, groupID, userNumber, lifeNumber)
        {
        }

        /// <summary>
        /// Create goat with known goat id. Typical for create goat on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Goat id</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        public Goat(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {
        }

        public override bool Equals(object obj)
        {
            // A non-Goat fails at the type test, before any field is compared.
            return obj is Goat && base.Equals(obj);
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            // The same type guard applies to the comparison that ignores location.
            return obj is Goat && base.EqualsIgnoreLocation(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
