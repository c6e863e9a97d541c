using com.obrovan.agri.Serializer.Services.Livestock;
using Newtonsoft.Json;

#pragma warning disable 1591
#pragma warning disable 1573

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof (SheepConverter))]
    public class Sheep : Animal
    {
        public Sheep()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="animalID">ID identifying this Sheep </param>
        /// <param name="groupType">type of group that this Sheep can be part of </param>
        /// <param name="groupID">ID of the group it's currently in</param>
        /// <param name="userNumber">Number by which the user identifies this animal </param>
        /// <param name="lifeNumber">LifeNumber (EID) of this animal </param>
        [System.Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Sheep(int animalID, GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupType, groupID, userNumber, lifeNumber)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="animalID">ID identifying this sheep </param>
        /// <param name="groupID">ID of the group it's currently in</param>
        /// <param name="userNumber">Number by which the user identifies this animal </param>
        /// <param name="lifeNumber">LifeNumber (EID) of this animal </param>
        public Sheep(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {
        }

        public override bool Equals(object obj)
        {
            return obj is Sheep && base.Equals(obj);
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            return obj is Sheep && base.EqualsIgnoreLocation(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
