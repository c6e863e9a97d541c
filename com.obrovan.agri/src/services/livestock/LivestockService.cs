/*
 * Wraps LivestockControllerProxy with logging, a few argument checks and paging loops, and is the
 * entry point callers use. Most methods log and forward a single call. The extra logic sits in
 * three places. ModifyAnimalLocation reads the animal and its current location through a
 * LocationService created on first use, then decides whether to send the move. GetAnimals and
 * GetUnknownAnimals page through the controller 50 records at a time. The GroupType overloads
 * answer the feeding case locally with an empty result. GetServiceEvents returns an empty list and
 * OnDWebEvent does nothing, so nothing in this class raises LivestockChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;
using com.obrovan.agri.identifier;
using Newtonsoft.Json;
using com.obrovan.agri.Rpc.Methods.Livestock;
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.services;
using com.obrovan.dweb.interfacing;
using com.obrovan.agri.services.routing;

namespace com.obrovan.agri.services.livestock
{
    public class LivestockService : com.obrovan.dweb.services.BaseDWebService<LivestockControllerProxy>, ILivestockService, IDisposable
    {
        /// <summary>
        /// Created on the first ModifyAnimalLocation call and reused after that; the constructor
        /// does not create it.
        /// </summary>
        private LocationService m_locationService;

        #region Events
        /// <summary>
        /// Nothing in this class raises this event.
        /// </summary>
        public event LivestockChangedEventHandler LivestockChanged;
        #endregion Events

        private const String LIVESTOCKCONTROLLER = "LivestockControllerImpl";

        // DWeb version..
        private const int MAJOR = 0;
        private const int MINOR = 1;
        private const int RELEASE = 2;
        private const int BUILD = 3;

        /// <summary>
        /// Upper bound for MaxResponders. It has the same value as Animal.MAX_RESPONDERS, the
        /// number of tag slots on an animal.
        /// </summary>
        private const int MAX_RESPONDERS = 3;

        #region constructors


        /// <summary>
        /// Uses the shared channel returned by DWebChannel.GetChannel.
        /// </summary>
        public LivestockService()
            : this(DWebChannel.GetChannel())
        {
        }

        public LivestockService(DWebChannel channel)
            : base(new LivestockControllerProxy(channel))
        {
            // The proxy is built and passed to the base class before this log line runs.
            CLogger.Info(this.GetType(), "construct");
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            // An empty list, so the service asks for no events.
            return new List<EventTemplate>();
        }

        #endregion

        /// <summary>
        /// Clear the livestock database
        /// </summary>
        public void Clear()
        {
            CLogger.Info(this.GetType(), "Clearing the livestock database");
            ServiceProxy.clear();
        }

        #region maxResponders
        /// <summary>
        /// Getter/Setter method for the MaxResponders property
        /// </summary>
        /// <param name="max_responders">Amount of responders that have to be used. Has to be between 1 and Livestocks.MAX_RESPONDERS(3). The default value is 1</param>
        public int MaxResponders
        {
            get
            {
                // Every read is a remote call; the value is not cached.
                return ServiceProxy.maxResponders;
            }
            set
            {
                // Only 1..3 pass. For example, 0 or 4 throw before any remote call, so the
                // controller never sees an invalid count.
                if (value >= 1 && value <= MAX_RESPONDERS)
                {
                    ServiceProxy.maxResponders = value;
                }
                else
                {
                    throw new Exception("Illegal agrument");
                }
            }
        }
        #endregion

        #region service_Herd

        /// <summary>
        /// Method for getting a summary of the herd
        /// </summary>
        /// <returns>Summary of the herd, see for more information the class LivestockSummary</returns>
        public LivestockSummary GetHerdSummary()
        {
            CLogger.Info(this.GetType(), "Getting herd:");
            return this.ServiceProxy.getHerdSummary();
        }
        #endregion service_Herd

        #region service_Group

        /// <summary>
        /// Method for getting a group based on the ID of the group
        /// </summary>
        /// <param name="GroupID">The ID of the group that has to be retrieved.</param>
        /// <returns>Group object with the given ID. Null if no group was found with the given ID</returns>
        public Group GetGroup(int GroupID)
        {
            CLogger.Info(this.GetType(), "getting group with id: " + GroupID);
            return this.ServiceProxy.getGroup(GroupID);
        }

        /// <summary>
        /// Method for adding a new group
        /// </summary>
        /// <param name="group">the new group</param>
        /// <returns>Returns the ID of the added group</returns>
        public int AddGroup(Group group)
        {
            // group.ToString runs before the remote call, so a null group throws here, on the
            // client side.
            CLogger.Info(this.GetType(), "Adding group: " + group.ToString());
            return ServiceProxy.addGroup(group);
        }

        /// <summary>
        /// Method for modifing a group
        /// </summary>
        /// <param name="group">Group object that has to be modified.</param>
        public void ModifyGroup(Group group)
        {
            CLogger.Info(this.GetType(), "Modifing group to:" + group.ToString());
            ServiceProxy.modifyGroup(group);
        }

        /// <summary>
        /// Method for removing a group
        /// </summary>
        /// <param name="GroupID">The ID of the group that has to be removed</param>
        public void RemoveGroup(int GroupID)
        {
            CLogger.Info(this.GetType(), "Removing group with id: " + GroupID);
            ServiceProxy.removeGroup(GroupID);
        }

        /// <summary>
        /// Method for modifing the location of an animal
        /// </summary>
        /// <param name="AnimalID">The ID of the animal</param>
        /// <param name="LocationID">The ID of the location where to animal has to be</param>
        public void ModifyAnimalLocation(int AnimalID, int LocationID)
        {
            CLogger.Info(this.GetType(), "Modifing animal id:" + AnimalID + " to location with id: " + LocationID);


            // The proxy is captured before the checks; the move itself is sent through it at the
            // very end.
            LivestockControllerProxy sp = this.ServiceProxy;
            if (m_locationService == null)
            {
                m_locationService = new LocationService();
            }

            // Fetches the animal remotely to learn where it stands now. An unknown id logs an
            // error and returns without moving anything.
            Animal animal = GetAnimal(AnimalID);
            if (animal == null)
            {
                CLogger.Error(this.GetType(), "Animal not found: " + AnimalID);
                return;
            }

            // The animal's current location. If none is found, there is nothing to guard and the
            // move goes ahead.
            Location loc = m_locationService.GetLocation(animal.LocationID);
            if (loc != null)
            {
                if (loc.LocationID == LocationID)
                {
                    // do NOT set the location; set again will mark location as guarded... and this is wrong, cause we ment to let the animal wander
                    return;
                }

                // A location with Capacity above 0 counts as guarded, and the move is dropped with
                // only a log line; the caller gets no error or return value. For example, an
                // animal on location 7 with Capacity 10 that is asked to move to 9 stops here.
                if (loc.Capacity > 0)
                {
                    CLogger.Info(this.GetType(), "Animal is currently on a guarded location, cannot modify the location of the animal");
                    return;
                }
            }

            // Reached only when the current location is not found, or differs from the target and
            // has Capacity 0 or less.
            sp.modifyAnimalLocation(AnimalID, LocationID);
        }

        /// <summary>
        /// (Deprecated) Method for getting a group based on a number
        /// </summary>
        /// <param name="TypeGroup">MFK or HERDBOOK</param>
        /// <param name="UserNumber">The number from the user </param>
        /// <param name="FindBy">Find on SAIDANRETGROUPAD, TOPCONNECTGROUP or KEGGGROUP (see for more info LivestockService.FIND_BY)</param>
        /// <returns>Group object with the given item from the user. Null if no group was found with the given parameters.</returns>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        public Group GetGroupByNumber(GroupType TypeGroup, int UserNumber, FIND_BY FindBy)
        {
            // The feeding type has no lookup here and always yields null.
            if (TypeGroup == GroupType.GROUPTYPE_FEEDING)
            {
                return null;
            }
            else
            {
                // Every non-feeding type is forwarded to the overload without a type.
                return this.GetGroupByNumber(UserNumber, FindBy);
            }
        }

        /// <summary>
        /// Method for getting a group based on a number
        /// </summary>
        /// <param name="UserNumber">The number from the user </param>
        /// <param name="FindBy">Find on SAIDANRETGROUPAD, TOPCONNECTGROUP or KEGGGROUP (see for more info LivestockService.FIND_BY)</param>
        /// <returns>Group object with the given item from the user. Null if no group was found with the given parameters.</returns>
        public Group GetGroupByNumber(int UserNumber, FIND_BY FindBy)
        {
            CLogger.Info(this.GetType(), "Getting group with number: " + UserNumber);
            // FIND_BY is sent as its int value.
            return this.ServiceProxy.getGroupByNumber(UserNumber, (int)FindBy);
        }

        /// <summary>
        /// (Deprecated) Method for getting all groups of the herd
        /// </summary>
        /// <param name="TypeGroup">MFK or HERDBOOK</param>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        public List<Group> GetGroups(GroupType TypeGroup)
        {
            if (TypeGroup == GroupType.GROUPTYPE_FEEDING)
            {
                // The feeding type gives an empty list, not null.
                return new List<Group>();
            }
            else
            {
                return this.GetGroups();
            }
        }

        /// <summary>
        /// Method for getting all groups of the herd
        /// </summary>
        public List<Group> GetGroups()
        {
            CLogger.Info(this.GetType(), "getting groups of herd");

            List<Group> lstGroups = ServiceProxy.getGroups();
            CLogger.Info(this.GetType(), "groups found: " + lstGroups.Count);
            return lstGroups;
        }

        /// <summary>
        /// Method for getting the summary of a group
        /// </summary>
        /// <param name="groupID">The ID of the group</param>
        /// <returns>Summary of the group</returns>
        /// <remarks>
        /// returns summary of a group
        /// </remarks>
        public LivestockSummary GetGroupSummary(int groupID)
        {
            CLogger.Info(this.GetType(), "Getting group summary of group :" + groupID);
            return this.ServiceProxy.getGroupSummary(groupID);
        }

        /// <summary>
        /// (Deprecated) Method for getting the group object of unknown animals. Which is used as standard by the system.
        /// </summary>
        /// <param name="TypeGroup">MFK or HERDBOOK</param>
        /// <returns>The ID of the group where all the unknown animals are placed by default</returns>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        public int GetUnknownAnimalsGroupID(GroupType TypeGroup)
        {
            if (TypeGroup == GroupType.GROUPTYPE_FEEDING)
            {
                // The feeding type returns -1 without asking the controller.
                return -1;
            }
            else
            {
                return this.GetUnknownAnimalsGroupID();
            }
        }

        /// <summary>
        /// Method for getting the group object of unknown animals. Which is used as standard by the system.
        /// </summary>        
        /// <returns>The ID of the group where all the unknown animals are placed by default</returns>
        public int GetUnknownAnimalsGroupID()
        {
            return this.ServiceProxy.getUnknownAnimalsGroupId();
        }

        /// <summary>
        /// (Deprecated) Method for setting the ID of the Group where the unknown animals are standard placed.
        /// </summary>
        /// <param name="GroupID">The ID of the new standard group</param>
        /// <param name="TypeGroup">MFK or HERDBOOK</param>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        public void SetUnknownAnimalsGroupID(int GroupID, GroupType TypeGroup)
        {
            if (TypeGroup == GroupType.GROUPTYPE_FEEDING)
            {
                // The feeding type is ignored and no call is made.
                return;
            }
            else
            {
                this.SetUnknownAnimalsGroupID(GroupID);
            }
        }

        /// <summary>
        /// Method for setting the ID of the Group where the unknown animals are standard placed.
        /// </summary>
        /// <param name="GroupID">The ID of the new standard group</param>
        public void SetUnknownAnimalsGroupID(int GroupID)
        {
            this.ServiceProxy.setUnknownAnimalsGroupId(GroupID);
        }

        #endregion service_Group

        #region service_Animal

        /// <summary>
        /// Method for getting an animal based on an unique ID
        /// </summary>
        /// <param name="animalID">Unique ID of the animal</param>
        /// <returns>Animal object with the given unique ID. Null if no animal was found with the given ID.</returns>
        public Animal GetAnimal(int animalID)
        {
            CLogger.Info(this.GetType(), "getting animal with id: " + animalID);
            return ServiceProxy.getAnimal(animalID);
        }

        /// <summary>
        /// Method for adding a new animal
        /// </summary>
        /// <param name="animal">New animal</param>
        /// <returns>The unique ID of the new animal</returns>
        public int AddAnimal(Animal animal)
        {
            // animal.ToString reads tag slot 0 for the log line, so a null animal throws here
            // before any remote call.
            CLogger.Info(this.GetType(), "adding animal : " + animal.ToString());
            return ServiceProxy.addAnimal(animal);
        }

        /// <summary>
        /// Method for modifing an animal
        /// </summary>
        /// <param name="animal">Animal to modify</param>
        public void ModifyAnimal(Animal animal)
        {
            CLogger.Info(this.GetType(), "modify animal : " + animal.ToString());
            ServiceProxy.modifyAnimal(animal);
        }

        /// <summary>
        /// Method for removing an animal
        /// </summary>
        /// <param name="animalID">The unique ID of the animal that has to be removed</param>
        public void RemoveAnimal(int animalID)
        {
            CLogger.Info(this.GetType(), "remove animal with ID: " + animalID);
            ServiceProxy.removeAnimal(animalID);
        }

        /// <summary>
        /// Method for getting an animal based on the responder
        /// </summary>
        /// <param name="responder">responderAgrument. For more information about the different kind of responders, please refer to the Identifier class</param>
        /// <returns>Animal object with the given responder. Null if no animal was found with the given responder.</returns>
        public Animal GetAnimalByResponder(Responder responder)
        {
            // A null responder skips only the log line and is still forwarded to the proxy.
            if (responder != null)
            {
                CLogger.Info(this.GetType(), "get animal with responder: " + responder.Value);
            }

            return this.ServiceProxy.getAnimalByResponder(responder);
        }

        /// <summary>
        /// Method for getting an animal based on a number
        /// </summary>
        /// <param name="UserNumber">Number from the user. It has to have a value higher than 1 and lower then 99999999.</param>
        /// <param name="FindBy">Find on SAIDANRETGROUPAD, TOPCONNECTGROUP or KEGGGROUP (see for more info LivestockService.FIND_BY)</param>
        /// <returns>Animal object with the given item from the user. Null if no animal was found with the given parameters.</returns>
        public Animal GetAnimalByNumber(int UserNumber, FIND_BY FindBy)
        {
            CLogger.Info(this.GetType(), "get animal with number: " + UserNumber);
            return this.ServiceProxy.getAnimalByNumber(UserNumber, (int)FindBy);
        }

        /// <summary>
        /// (Deprecated) Method for getting all animals of a group based on the time when it last changed
        /// </summary>
        /// <param name="TypeGroup">MFK or HERDBOOK</param>
        /// <param name="groupID">The ID of the group</param>
        /// <param name="LastModified">Timestip</param>
        [Obsolete("This method is obsolete. Please use the new method without a GroupType.")]
        public List<Animal> GetAnimals(GroupType TypeGroup, int groupID, DateTime? LastModified)
        {
            if (TypeGroup == GroupType.GROUPTYPE_FEEDING)
            {
                return new List<Animal>();
            }
            else
            {
                return this.GetAnimals(groupID, LastModified);                
            }
        }

        /// <summary>
        /// Method for getting all animals of a group based on the time when it last changed
        /// </summary>
        /// <param name="groupID">The ID of the group</param>
        /// <param name="LastModified">Timestip</param>
        public List<Animal> GetAnimals(int groupID, DateTime? LastModified)
        {
            CLogger.Info(this.GetType(), "get animals of group: " + groupID);
            // When LastModified is not given, 1 January 1970 is sent as the lastModified argument.
            DateTime lm = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            if (LastModified.HasValue)
            {
                lm = LastModified.Value;
            }

            List<Animal> lstAnimals = new List<Animal>();
            // pageWasFull keeps the loop running for as long as every page comes back full.
            bool pageWasFull = true;
            int i = 0;
            while (pageWasFull)
            {
                // continue with chuncks of 50 animals
                List<Animal> lstAnimalTmp = this.ServiceProxy.getAnimalsOfGroupByOffsetAndLimit(groupID, i, 50, 0, lm);
                CLogger.Info(this.GetType(), "animals chunck: " + lstAnimalTmp.Count);

                for (int j = 0; j < lstAnimalTmp.Count; j++)
                    lstAnimals.Add(lstAnimalTmp[j]);

                // A page of exactly 50 means there may be more, and anything smaller ends the
                // loop. For example, with 120 animals the offsets 0, 50 and 100 return 50, 50 and
                // 20, and the loop stops after the third page. With exactly 100 animals, a third,
                // empty page is fetched to find the end.
                pageWasFull = lstAnimalTmp.Count == 50;

                // The offset advances by the page size, not by the number of records received.
                i = i + 50;
            }

            //ready..
            return lstAnimals;
        }

        /// <summary>
        /// Method for getting all unknown animals
        /// </summary>
        public List<Animal> GetUnknownAnimals()
        {
            CLogger.Info(this.GetType(), "get unknown animals");

            List<Animal> lstAnimals = new List<Animal>();
            bool pageWasFull = true;
            int i = 0;
            while (pageWasFull)
            {
                // continue with chuncks of 50 animals
                List<Animal> lstAnimalTmp = this.ServiceProxy.getUnknownAnimalsByOffsetAndLimit(i, 50, 0);

                for (int j = 0; j < lstAnimalTmp.Count; j++)
                    lstAnimals.Add(lstAnimalTmp[j]);

                // The loop stops on the first page with fewer than 50 records, an empty page
                // included.
                pageWasFull = lstAnimalTmp.Count == 50;

                i = i + 50;
            }

            //ready..
            return lstAnimals;
        }

        /// <summary>
        /// Method for getting the livestock type of the animal. Can be cattle, goat or sheep.
        /// </summary>
        /// <param name="ID">The unique ID of the animal</param>
        /// <returns>The livestock type of the animal</returns>
        public LivestockLevel GetLivestockLevel(int ID)
        {
            try
            {
                CLogger.Info(this.GetType(), "get level of: " + ID);
                // The raw int from the controller is cast straight to LivestockLevel. An int that
                // matches no member still casts without error.
                return (LivestockLevel) this.ServiceProxy.getLivestockLevel(ID);
            }
            catch (Exception e)
            {
                // HandleException runs first, and then the same exception object is rethrown to
                // the caller.
                HandleException(e);
                throw e;
            }
        }

        /// <summary>
        /// Method for getting the default location ID of an animal
        /// </summary>
        /// <param name="animalID">The unique ID of the animal</param>
        /// <returns>Unique location ID</returns>
        public int GetAnimalHomeLocation(int animalID)
        {
            try
            {
                CLogger.Info(this.GetType(), "get home location of animal: " + animalID);
                // Failures take the same path as in GetLivestockLevel: handled first, then
                // rethrown.
                return this.ServiceProxy.getAnimalHomeLocationId(animalID);
            }
            catch (Exception e)
            {
                HandleException(e);
                throw e;
            }
        }

        #endregion service_Animal

        #region eventHandlers

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
            // DWeb host does not send event of livestock at the moment.
        }


        #endregion

    }

}
