using com.obrovan.agri.Serializer.Services.Livestock;
using Newtonsoft.Json;

#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0105

namespace com.obrovan.agri.services.livestock
{
    [JsonConverter(typeof(PigConverter))]
    public class Pig : Animal
    {
        public int LifeBornOffspring { get; set; }
        public int DeadBornOffspring { get; set; }
        public int MummiesOffspring { get; set; }
        public int WeanedOffspring { get; set; }
        public int DiedOffspring { get; set; }

        public Pig()
            : base()
        {
            LifeBornOffspring = 0;
            DeadBornOffspring = 0;
            MummiesOffspring = 0;
            WeanedOffspring = 0;
            DiedOffspring = 0;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="animalID">ID identifying this pig </param>
        /// <param name="groupType">type of group that this pig can be part of </param>
        /// <param name="groupID">ID of the group it's currently in</param>
        /// <param name="userNumber">Number by which the user identifies this animal </param>
        /// <param name="lifeNumber">LifeNumber (EID) of this animal </param>
        [System.Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Pig(int animalID, GroupType groupType, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupType, groupID, userNumber, lifeNumber)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="animalID">ID identifying this pig </param>
        /// <param name="groupID">ID of the group it's currently in</param>
        /// <param name="userNumber">Number by which the user identifies this animal </param>
        /// <param name="lifeNumber">LifeNumber (EID) of this animal </param>
        public Pig(int animalID, int groupID, int userNumber, string lifeNumber)
            : base(animalID, groupID, userNumber, lifeNumber)
        {
        }

        public override bool EqualsIgnoreLocation(object obj)
        {
            if (obj is Pig)
            {
                Pig pig = obj as Pig;

                return base.EqualsIgnoreLocation(obj)
                       && pig.LifeBornOffspring == LifeBornOffspring
                       && pig.DeadBornOffspring == DeadBornOffspring
                       && pig.MummiesOffspring == MummiesOffspring
                       && pig.WeanedOffspring == WeanedOffspring
                       && pig.DiedOffspring == DiedOffspring;
            }
            return false;
        }

    }
}
