/*
 * Describes a herd group by id, user number, name and home location, plus HerdID and TypeOfGroup.
 * The public constructors chain down to the parameterless one and always set TypeOfGroup to
 * livestock; the internal ones also set HerdID. Equals compares all six values for objects of
 * exactly the same type, and the hash sums three of them.
 */
using System;
using System.Xml.Serialization;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.livestock
{
    [Serializable]
    [JsonConverter(typeof(Serializer.Services.Livestock.GroupConverter))]
    public class Group : AbstractServerDataObject
    {
        private const byte VERSION = 3;

        public int GroupID { get; set; }

        [Obsolete("HerdID is obsolete, and not used anymore")]
        public int HerdID { get; internal set; }

        public int UserNumber { get; set; }

        [Obsolete("GroupType is obsolete, and not used anymore")]
        public GroupType TypeOfGroup { get; set; }

        public string Name { get; set; }

        public int HomeLocationID { get; set; }

        public Group()
        {
            // Every construction path passes through here, so HerdID is 0 unless an internal
            // constructor sets it.
            HerdID = 0;
        }

        /// <summary>
        /// Constructs a new group object.
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="userNumber"></param>
        /// <param name="groupType"></param>
        /// <param name="name"></param>
        /// <param name="homeLocationId"></param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        public Group(int groupID, int userNumber, GroupType groupType, string name, int homeLocationId)
            : this(groupID, userNumber, name, homeLocationId)
        {
            // The chained constructor has already set livestock, so the given groupType replaces
            // it.
            TypeOfGroup = groupType; 
        }

        /// <summary>
        /// Constructs a new group object.
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="userNumber"></param>
        /// <param name="name"></param>
        /// <param name="homeLocationId"></param>
        public Group(int groupID, int userNumber, string name, int homeLocationId)
            : this()
        {
            GroupID = groupID;
            UserNumber = userNumber;
            Name = name;
            HomeLocationID = homeLocationId;
            // Every public construction path lands here, so TypeOfGroup is livestock unless a
            // caller overrides it afterwards.
            TypeOfGroup = GroupType.GROUPTYPE_LIVESTOCK;
        }

        /// <summary>
        /// Constructor used in DWeb
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="herdID"></param>
        /// <param name="userNumber"></param>
        /// <param name="groupType"></param>
        /// <param name="name"></param>
        /// <param name="homeLocationId"></param>
        internal Group(int groupID, int herdID, int userNumber, GroupType groupType, string name, int homeLocationId): this(groupID, herdID, userNumber, name, homeLocationId)
        {
            // The chained constructor set livestock; this replaces it with the given type.
            TypeOfGroup = groupType;
        }

        /// <summary>
        /// Constructor used in DWeb
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="herdID"></param>
        /// <param name="userNumber"></param>
        /// <param name="name"></param>
        /// <param name="homeLocationId"></param>
        internal Group(int groupID, int herdID, int userNumber, string name, int homeLocationId) : this(groupID, userNumber, name, homeLocationId)
        {
            HerdID = herdID;
            // Repeats the value the chained constructor has already set.
            TypeOfGroup = GroupType.GROUPTYPE_LIVESTOCK;
        }

        #region overriders

        /// <summary>
        /// An exact runtime type match is required; a derived group never equals a base Group.
        /// </summary>
        public override bool Equals(object obj)
        {
      
            if (obj == null)
            {
                return false;
            }
            else if (this.GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                Group g = (Group)obj;
                return this.GroupID == g.GroupID
                    && this.HerdID == g.HerdID
                    && this.UserNumber == g.UserNumber
                    && this.TypeOfGroup == g.TypeOfGroup
                    && this.Name == g.Name
                    && this.HomeLocationID == g.HomeLocationID;
            }
        }

        public override int GetHashCode()
        {
            // Sum of three ids. For example, HerdID 0, GroupID 4 and UserNumber 10 give 14. All
            // three take part in Equals, so equal groups always hash alike. In the default
            // unchecked context the sum wraps on overflow instead of throwing.
            return this.HerdID + this.GroupID + this.UserNumber;
        }

        public override string ToString()
        {
            return "Group ID:" + GroupID +
                " Herd id: " + HerdID +
                " Usernumber: " + UserNumber;
        }
        #endregion
    }
}
