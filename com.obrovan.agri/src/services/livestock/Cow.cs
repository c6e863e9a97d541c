/*
 * Cow is the cattle kind of Animal and adds no fields of its own. It passes its constructor
 * arguments straight to the base class and narrows both equality checks so that a Cow only ever
 * equals another Cow. The hash stays the base AnimalID value.
 */
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(Serializer.Services.Livestock.CowConverter))]
    public class Cow : Animal
    {
        public Cow()
        {
        }

        /// <summary>
        /// Create Cow with known cow id. Typical for create cow on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Cow id</param>
        /// <param name="groupType">Group type</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MKF)</param>
        /// <param name="userNumber">Unique cow number</param>
        /// <param name="lifeNumber">Lifenumber</param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Cow(int animalID, GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID,  groupType, groupID, userNumber, lifeNumber)
        {

        }

        /// <summary>
        /// Create Cow with known cow id. Typical for create cow on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Cow id</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MKF)</param>
        /// <param name="userNumber">Unique cow number</param>
        /// <param name="lifeNumber">Lifenumber</param>
        public Cow(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {

        }

        public override bool Equals(object obj)
        {
            // The type test runs first, so anything that is not a Cow returns false without
            // running the base comparison.
            return obj is Cow && base.Equals(obj);
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            // The same type test guards the comparison that skips location fields.
            return obj is Cow && base.EqualsIgnoreLocation(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
