using System;
using System.Collections.Generic;
using com.obrovan.agri.identifier;
#pragma warning disable 1591
#pragma warning disable 1573

namespace com.obrovan.agri.services.livestock
{
    /// <summary>
    /// CHANGETYPE is used for the events send by the LivestockService
    /// </summary>
    public enum CHANGETYPE
    {
        CHANGETYPE_ADDED    = 1,
        CHANGETYPE_MODIFIED = 2,
        CHANGETYPE_REMOVED  = 3,
    };

    /// <summary>
    /// LivestockChangedEventHandler, is the event for the LivestockService
    /// </summary>
    public delegate void LivestockChangedEventHandler(object sender, LivestockChangedEventArgs pe);

    /// <summary>
	/// ConditionScores has several options around the condition score
	/// </summary>
	public enum ConditionScores
	{

    	VERY_THIN = 1,
    	THIN      = 2,
    	NORMAL    = 3,
    	FAT       = 4,
    	VERY_FAT  = 5
	}
    /// <summary>
    /// FIND_BY used for searched the key in the database 
    /// FIND_BY_NEXT_NUMBER = 2
    /// FIND_BY_PREVIOUS_NUMBER = 1
    /// FIND_BY_NUMBER = 0
    /// </summary>
    public enum FIND_BY
    {
        FIND_BY_NUMBER = 0,
        FIND_BY_PREVIOUS_NUMBER = 1,
        FIND_BY_NEXT_NUMBER = 2,
    }

    /// <summary>
    /// GroupType is the type of a group
    /// </summary>
    /// <obsolete>GroupType is absolete</obsolete>
    [Obsolete("GroupType is absolete")]
    public enum GroupType
    {
        GROUPTYPE_FEEDING   = 0,        
        GROUPTYPE_LIVESTOCK = 1,        
    }

    /// <summary>
    /// Levels
    /// </summary>
    public enum LivestockLevel
    {
        UNDEFINED = 0,
        HERD      = 1,
        GROUP     = 2,
        ANIMAL    = 3
    }

    /// <summary>
    /// Special IDs
    /// </summary>
    public enum LivestockSpecialId
    {
        DEFAULTID = 0,
        UNDEFINED = -1
    }

    /// <summary>
    /// ILivestockService provides the interface for the livestock service
    /// </summary>
    public interface ILivestockService : IDisposable
    {
        /// <summary>
        /// Subscribe to this event to be notified about modifications in the livestock data
        /// </summary>
        event LivestockChangedEventHandler LivestockChanged;

        /// <summary>
        /// Set all livestock data to default values: all Groups and all animals in the database are deleted
        /// </summary>
        void Clear();
        /// <summary>
        /// MaxResponders is similar to the setting in the configfile (but setting in configfile may be overwritten by the MaxResponders property)
        /// MaxResponders can be set from 0 to MaxResponders
        /// </summary>
        int MaxResponders { get; set; }
        /// <summary>
        /// GetHerdSummary returns the summary of the livestock settings and total animals in the herd
        /// </summary>
        /// <returns>the summary of a herd</returns>
        LivestockSummary GetHerdSummary();
        /// <summary>
        /// GetGroup returns a complete group based on the groupID
        /// </summary>
        /// <param name="GroupID">ID of the group required </param>
        /// <returns>A complete Group object</returns>
        Group GetGroup( int GroupID );
        /// <summary>
        /// AddGroup adds a group to the database
        /// </summary>
        /// <param name="group">Group contains the settings for the new group</param>
        /// <returns>the GroupID of the new group></returns>
        int AddGroup(Group group);
        /// <summary>
        /// ModifyGroup modifies a group in the database
        /// </summary>
        /// <param name="group">Group contains the new settings for this group</param>
        void ModifyGroup(Group group);
        /// <summary>
        /// RemoveGroup removes a group
        /// </summary>
        /// <param name="GroupID"> ID of the group that needs to be removed</param>
        void RemoveGroup(int GroupID);

        /// <summary>
        /// ModifyAnimalLocation updates the current (previous) location of an animal
        /// </summary>
        /// <param name="AnimalID">ID of the animal</param>
        /// <param name="LocationID">ID of the new or current location</param>
        void ModifyAnimalLocation(int AnimalID, int LocationID);

        /// <summary>
        /// GetGroupByNumber
        /// </summary>
        /// <param name="TypeGroup">obsolete</param>
        /// <returns>a group containing all details</returns>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        Group GetGroupByNumber(GroupType TypeGroup, int UserNumber, FIND_BY FindBy);
        Group GetGroupByNumber(int UserNumber, FIND_BY FindBy);
    
        /// <summary>
        /// GetGroups returns a list of all groups per group type in the database
        /// </summary>
        /// <returns>A list containing group objects</returns>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        List<Group> GetGroups(GroupType TypeGroup);
        List<Group> GetGroups();
        /// <summary>
        /// GetGroupSummary returns a summary of the animals per group
        /// </summary>
        /// <returns>LivestockSummary containing a count of the amount of animals per group </returns>
        LivestockSummary GetGroupSummary(int groupID);

        /// <summary>
        /// GetUnknownAnimalsGroupID
        /// </summary>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        int GetUnknownAnimalsGroupID(GroupType TypeGroup);

        /// <summary>
        /// GetUnknownAnimalsGroupID
        /// </summary>
        int GetUnknownAnimalsGroupID();

        /// <summary>
        /// SetUnknownAnimalsGroupID
        /// </summary>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        void SetUnknownAnimalsGroupID(int GroupID, GroupType TypeGroup);

        /// <summary>
        /// SetUnknownAnimalsGroupID
        /// </summary>
        void SetUnknownAnimalsGroupID(int GroupID);

        /// <summary>
        ///  GetAnimal
        /// </summary>
        Animal GetAnimal( int animalID );

        /// <summary>
        /// AddAnimal
        /// </summary>
        int AddAnimal(Animal animal);

        /// <summary>
        /// ModifyAnimal
        /// </summary>
        void ModifyAnimal(Animal animal);

        /// <summary>
        /// RemoveAnimal
        /// </summary>
        void RemoveAnimal(int animalID);

        Animal GetAnimalByResponder(Responder responder);

        /// <summary>
        /// GetAnimalByNumber
        /// </summary>
        Animal GetAnimalByNumber(int UserNumber, FIND_BY FindBy = FIND_BY.FIND_BY_NUMBER);

        /// <summary>
        /// GetAnimals
        /// </summary>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        List<Animal> GetAnimals(GroupType TypeGroup, int groupID, DateTime? LastModified);

        /// <summary>
        /// GetAnimals
        /// </summary>
        List<Animal> GetAnimals(int groupID, DateTime? LastModified);

        /// <summary>
        /// GetUnknownAnimals
        /// </summary>
        List<Animal> GetUnknownAnimals();

        /// <summary>
        /// GetLivestockLevel
        /// </summary>
        LivestockLevel GetLivestockLevel(int ID);

        /// <summary>
        /// Gets the current home location for an animal from the database.
        /// </summary>
        int GetAnimalHomeLocation(int animalID);
    }
}
