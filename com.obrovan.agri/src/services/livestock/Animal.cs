/*
 * Holds the data shared by every kind of farm animal: identity numbers, the livestock and feeding
 * groups, three ID tag slots, name, sex, condition, location and dates. Every constructor chain
 * runs the parameterless constructor first. It sets the ids to -1, fills the tag slots with nulls
 * and makes the home location follow the group; a derived kind then fills in its own values.
 * Equals compares the location fields first and then hands over to EqualsIgnoreLocation, which
 * derived kinds override to add their own type check. The hash uses only AnimalID, so animals that
 * are equal always hash alike.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.obrovan.agri.services.livestock
{
    [Serializable]
    [JsonConverter(typeof(Serializer.Services.Livestock.AnimalConverter))]
    public abstract class Animal : dweb.io.AbstractServerDataObject
    {
        /// <summary>
        /// Feeding group id, kept apart from GroupID. It starts at -1 and is read and written
        /// through FeedGroup or the GroupType overloads.
        /// </summary>
        private int m_feedgroupID;

        /// <summary>
        /// Backing value for UserNumber. The public setter range-checks it and
        /// UserNumberWithoutCheck writes it as given. The parameterless constructor leaves it at 0,
        /// a value the checked setter never accepts.
        /// </summary>
        private int m_userNumber;

        /// <summary>
        /// Fixed number of tag slots. The tag list always has exactly this many entries, and any
        /// index outside 0..2 is ignored by both GetResponder and SetResponder.
        /// </summary>
        public const int MAX_RESPONDERS = 3;
        /// <summary>
        /// Sentinel for HomeLocationID meaning the home location is taken from the group. Every new
        /// animal starts with it.
        /// </summary>
        public const int HOMELOCATION_INHERIT_FROM_GROUP = -2;

        #region member variables
        /// <summary>
        /// Always holds MAX_RESPONDERS entries, with an empty slot stored as null. An index check
        /// is therefore enough to guard list access. SetResponder only replaces entries and never
        /// adds or removes any.
        /// </summary>
        private List<identifier.Responder> m_responders;

        /// <summary>
        /// Wrapper behind Name. The getter reads its Value, and the setter builds a new wrapper on
        /// every assignment.
        /// </summary>
        private dweb.util.ExternalizableString m_name;

        internal int FeedGroup
        {
            get { return m_feedgroupID; }
            set { m_feedgroupID = value; }
        }

        public int AnimalID { get; set; }
        public string AnimalUuid { get; set; }

        public int GroupID { get; set; }

        public int UserNumber
        {
            get
            {
                return m_userNumber;
            }
            set
            {
                // Accepts -1 or 1..99999999. For example, 0, -5 and 100000000 throw, while -1 and
                // 12345 are stored.
                if (value < -1 || value == 0 || value > 99999999)
                    throw new Exception("value of UserNumber must be -1 or (> 0 and <= 99999999): " + value);

                m_userNumber = value;
            }
        }

        /// <summary>
        /// Write-only setter with no range check, so any int, 0 included, can be stored this way.
        /// It is reachable only inside the assembly.
        /// </summary>
        internal int UserNumberWithoutCheck
        {
            set
            {
                m_userNumber = value;
            }
        }

        public Sex Sex { get; set; }

        public string Name
        {
            get
            {
                return m_name.Value;
            }
            set
            {
                m_name = new dweb.util.ExternalizableString(value);
            }
        }

        public string LifeNumber { get; set; }

        public ConditionScores Condition { get; set; }

        public int LocationID { get; internal set; }

        public int HomeLocationID { get; set; }
        
        public DateTime? LastLocationUpdate { get; internal set; }
        
        public DateTime? DepartureDate { get; set; }

        public DateTime? SupplyDate { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// Every constructor chain runs this first. It puts three nulls in the tag list so that
        /// indexes 0..2 always exist, and starts the animal with Unknown sex, NORMAL condition and
        /// a home location taken from the group.
        /// </summary>
        protected Animal()
        {
            AnimalID = -1;
            GroupID = -1;
            m_feedgroupID = -1;
            m_name = new dweb.util.ExternalizableString();
            m_responders = new List<identifier.Responder>();
            for (int i = 0; i < MAX_RESPONDERS; i++)
                m_responders.Add(null);
            Sex = Sex.Unknown;
            Condition = ConditionScores.NORMAL;
            HomeLocationID = HOMELOCATION_INHERIT_FROM_GROUP;
        }

        /// <summary>
        /// Create animal with known animal id.
        /// Typical for create animal on the DWeb-PC.
        /// </summary>
        /// <param name="animalId">Animal id</param>
        /// <param name="groupType">Group type</param>
        /// <param name="groupId">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        [Obsolete("GroupType is obsolete, please use the contructor without a GroupType")]
        protected Animal(int animalId, GroupType groupType, int groupId, int userNumber, string lifeNumber)
            : this(animalId, groupId, userNumber, lifeNumber)
        {
            // The chained constructor has already set GroupID to groupId. This call then also
            // writes groupId to the feeding group when groupType is GROUPTYPE_FEEDING, or writes
            // GroupID again for livestock.
            SetGroupID(groupType, groupId);
        }

        /// <summary>
        /// Create animal with known animal id.
        /// Typical for create animal on the DWeb-PC.
        /// </summary>
        /// <param name="animalId">Animal id</param>
        /// <param name="groupId">Herd (for Herdbook) or group (for MFK)</param>
        /// <param name="userNumber">unique animal number</param>
        /// <param name="lifeNumber">life number</param>
        protected Animal(int animalId, int groupId, int userNumber, string lifeNumber)
            : this()
        {
            AnimalID = animalId;
            // Goes through the checked setter, so an out-of-range userNumber throws before
            // LifeNumber and GroupID are set.
            UserNumber = userNumber;
            LifeNumber = lifeNumber;           
            GroupID = groupId;
        }

        #endregion

        /// <summary>
        /// Returns the feeding, herdbook or mfk group
        /// </summary>
        /// <param name="Type">Group that is requested</param>
        /// <returns></returns>
        [Obsolete("GroupType is obsolete, please use the method without a GroupType")]
        public int GetGroupID(GroupType Type)
        {
            // Any GroupType other than feeding or livestock falls through and returns -1.
            int groupID = -1;
            switch (Type)
            {
                case GroupType.GROUPTYPE_FEEDING:
                    groupID = m_feedgroupID;
                    break;
                case GroupType.GROUPTYPE_LIVESTOCK:
                    groupID = GroupID;
                    break;              
            }
            return groupID;
        }

        /// <summary>
        /// Sets the feeding, herbook or mfk group
        /// </summary>
        /// <param name="Type">Group that has to be set</param>
        /// <param name="groupID">The ID of the group</param>
        [Obsolete("GroupType is obsolete, please use the method without a GroupType")]
        public void SetGroupID(GroupType Type, int groupID)
        {
            // Any other GroupType leaves both groups unchanged.
            switch (Type)
            {
                case GroupType.GROUPTYPE_FEEDING:
                    m_feedgroupID = groupID;
                    break;
                case GroupType.GROUPTYPE_LIVESTOCK:
                    GroupID = groupID;
                    break;             
            }
        }

        /// <summary>
        /// Gets the responder at the given index
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        public identifier.Responder GetResponder(int iIndex = 0)
        {
            // check if index is OK
            if (iIndex < 0 || iIndex >= Animal.MAX_RESPONDERS)
            {
                // An out-of-range index gives null, the same answer as an empty slot, so the two
                // cases look alike to the caller.
                return null;
            }
            // get the responder and return it
            return m_responders[iIndex];
        }

        /// <summary>
        /// Sets the responder at the given index
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="responder"></param>
        public void SetResponder(int iIndex, identifier.Responder responder)
        {
            // Check if index is OK
            if (iIndex < 0 || iIndex >= Animal.MAX_RESPONDERS)
            {
                // return called; value not set!
                return;
            }
            // set the responder
            m_responders[iIndex] = responder;
        }

        /// <summary>
        /// Get all responders of this animal
        /// </summary>
        /// <returns>
        /// list of responders of in animal
        /// </returns>
        public List<identifier.Responder> GetResponders()
        {
            // Returns the animal's own list rather than a copy. Changes made through it show up in
            // the animal and in its equality checks.
            return m_responders;
        }

        public override string ToString()
        {
            // Only tag slot 0 is shown; "<null>" stands for an empty slot.
            string sValue = "<null>";
            identifier.Responder responder = GetResponder(0);
            if (responder != null)
                sValue = responder.Value;

            return "Animal id: " + AnimalID + " Usernumber: " + UserNumber + " Group: " + GroupID + " Responder(0): " + sValue;
        }

        /// <summary>
        /// Requires exactly the same runtime type, so a Cow never equals a Goat even when all their
        /// fields match.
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
                Animal a = (Animal)obj;
                // Location ids must match, and LastLocationUpdate must be missing on both animals
                // or hold the same value on both. Only then are the remaining fields compared.
                if (a.LocationID != this.LocationID)
                    return false;
                else if (a.LastLocationUpdate.HasValue == false && this.LastLocationUpdate.HasValue == false || (a.LastLocationUpdate.HasValue && a.LastLocationUpdate.Equals(this.LastLocationUpdate)))
                    return this.EqualsIgnoreLocation(a);
            }
            return false;
        }

        // This function is the same as Equals, but without checking the location
        public virtual bool EqualsIgnoreLocation(object obj)
        {
            if (obj is Animal)
            {
                Animal a = (Animal)obj;
                // Compares every stored field except location: ids, life number, both groups, user
                // number, tags slot by slot (a null slot must meet a null slot), condition, home
                // location, sex, name and both dates. Tags are compared with the Responder type's
                // own Equals.
                if (a.AnimalID == AnimalID
                    && (LifeNumber != null ? LifeNumber.Equals(a.LifeNumber) : a.LifeNumber == null)
                    && a.GetGroupID(GroupType.GROUPTYPE_FEEDING) == m_feedgroupID
                    && a.GetGroupID(GroupType.GROUPTYPE_LIVESTOCK) == GroupID
                    && a.UserNumber == m_userNumber
                    && Enumerable.SequenceEqual(a.GetResponders(), GetResponders())
                    && a.Condition == Condition
                    && a.HomeLocationID == HomeLocationID
                    && a.Sex == this.Sex
                    && (Name != null ? Name.Equals(a.Name) : a.Name == null)
                    && (DepartureDate.HasValue ? DepartureDate.Equals(a.DepartureDate) : a.DepartureDate == null)
                    && (SupplyDate.HasValue ? SupplyDate.Equals(a.SupplyDate) : a.SupplyDate == null)
                    )
                    return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Only AnimalID feeds the hash. Equals also requires equal ids, so the hash stays
            // consistent with it.
            return this.AnimalID;
        }
    }
}
