/*
 * Hog is the pig kind of Animal with no added fields. Its constructors forward to the base class.
 * Both equality checks reject anything that is not a Hog before the shared comparison runs, and
 * the hash is left to the base AnimalID value.
 */
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(Serializer.Services.Livestock.HogConverter))]
    public class Hog : Animal
    {
        public Hog()
        {

        }

        /// <summary>
        /// Create hog with known hog id. Typical for create hog on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Hog id</param>
        /// <param name="groupType">Group type</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MKF)</param>
        /// <param name="userNumber">Unique hog number</param>
        /// <param name="lifeNumber">Lifenumber</param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Hog(int animalID, GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupType, groupID, userNumber, lifeNumber)
        {

        }

        /// <summary>
        /// Create hog with known hog id. Typical for create hog on the DWeb-PC.
        /// </summary>
        /// <param name="animalID">Hog id</param>
        /// <param name="groupID">Herd (for Herdbook) or group (for MKF)</param>
        /// <param name="userNumber">Unique hog number</param>
        /// <param name="lifeNumber">Lifenumber</param>
        public Hog(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {

        }

        public override bool Equals(object obj)
        {
            // The type test short-circuits, so the base comparison only runs for another Hog.
            return obj is Hog && base.Equals(obj);
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            // The same guard applies to the location-free comparison.
            return obj is Hog && base.EqualsIgnoreLocation(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
