/*
 * Client-side stub that turns each livestock operation into one remote call on the controller
 * connection supplied by the base class. Each method builds a request object from its arguments
 * and passes it to Connection.Invoke. Where a result is expected, the returned JSON value is
 * converted with Newtonsoft's ToObject into the needed type; Animal and Group results go through
 * the JsonConverter attributes on those classes. The proxy holds no state and does no argument
 * checks or logging; LivestockService, which wraps it, adds those.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json.Linq;
using com.obrovan.agri.identifier;
using com.obrovan.dweb.Contracts.Rpc.Methods;
using com.obrovan.agri.Rpc.Methods.Livestock;

namespace com.obrovan.agri.services.livestock
{
    public sealed class LivestockControllerProxy : BaseDWebServiceProxy
    {

        public LivestockControllerProxy(DWebChannel channel) : base(channel)
        {

        }

        public void clear()
        {
            this.Connection.Invoke(new Clear());
        }


        /// <summary>
        /// Each read and each write is a separate remote call. Nothing is cached, so reading the
        /// value twice asks the controller twice.
        /// </summary>
        public int maxResponders
        {
            get
            {
                return this.Connection.Invoke(new GetMaxResponders()).ToObject<int>();
            }
            set
            {
                this.Connection.Invoke(new SetMaxResponders(value));
            }
        }

        public LivestockSummary getHerdSummary()
        {
            return this.Connection.Invoke(new GetHerdSummary()).ToObject<LivestockSummary>();
        }

        public Group getGroup(int groupId)
        {
            return this.Connection.Invoke(new GetGroup(groupId)).ToObject<Group>();
        }

        public int addGroup(Group group)
        {
            return this.Connection.Invoke(new AddGroup(group)).ToObject<int>();
        }
        public void modifyGroup(Group group)
        {
            this.Connection.Invoke(new ModifyGroup(group));
        }

        public void removeGroup(int groupId)
        {
            this.Connection.Invoke(new RemoveGroup(groupId));
        }

        /// <summary>
        /// findBy is the int form of the service's FIND_BY value.
        /// </summary>
        public Group getGroupByNumber(int number, int findBy)
        {
            return this.Connection.Invoke(new GetGroupByNumber(number, findBy)).ToObject<Group>();
        }

        public List<Group> getGroups()
        {
            return this.Connection.Invoke(new GetGroups()).ToObject<List<Group>>();
        }

        public LivestockSummary getGroupSummary(int groupId)
        {
            return this.Connection.Invoke(new GetGroupSummary(groupId)).ToObject<LivestockSummary>();
        }

        public int getUnknownAnimalsGroupId()
        {
            return this.Connection.Invoke(new GetUnknownAnimalsGroupId()).ToObject<int>();
        }

        public void setUnknownAnimalsGroupId(int groupId)
        {
            this.Connection.Invoke(new SetUnknownAnimalsGroupId(groupId));
        }

        /// <summary>
        /// Write-only; there is no call here to read the setting back.
        /// </summary>
        public bool enableUnknownAnimalCreations
        {
            set
            {
                this.Connection.Invoke(new SetEnableUnknownAnimalCreations(value));
            }
        }

        /// <summary>
        /// Sends the move as given. The guarded-location check lives in
        /// LivestockService.ModifyAnimalLocation, so calling this directly skips that check.
        /// </summary>
        public void modifyAnimalLocation(int animalId, int locationId)
        {
            this.Connection.Invoke(new ModifyAnimalLocation(animalId, locationId));
        }

        public Animal getAnimal(int animalId)
        {
            return this.Connection.Invoke(new GetAnimal(animalId)).ToObject<Animal>();
        }

        public int addAnimal(Animal animal)
        {
            return this.Connection.Invoke(new AddAnimal(animal)).ToObject<int>();
        }

        public void modifyAnimal(Animal animal)
        {
            this.Connection.Invoke(new ModifyAnimal(animal));
        }

        public void removeAnimal(int animalId)
        {
            this.Connection.Invoke(new RemoveAnimal(animalId));
        }

        public Animal getAnimalByResponder(Responder responder)
        {
            return this.Connection.Invoke(new GetAnimalByResponder(responder)).ToObject<Animal>();
        }

        public Animal getAnimalByNumber(int number, int findBy)
        {
            return this.Connection.Invoke(new GetAnimalByNumber(number, findBy)).ToObject<Animal>();
        }

        /// <summary>
        /// Returns one page: pos is the offset and pagesize the count. LivestockService calls this
        /// in a loop until a page comes back short.
        /// </summary>
        public List<Animal> getAnimalsOfGroupByOffsetAndLimit(int groupID, int pos, int pagesize, int sort, DateTime lastModified)
        {
            return this.Connection.Invoke(new GetAnimalsOfGroupByOffsetAndLimit(groupID, pos, pagesize, sort, lastModified)).ToObject<List<Animal>>();
        }

        /// <summary>
        /// Paged like the group query, but takes no time argument.
        /// </summary>
        public List<Animal> getUnknownAnimalsByOffsetAndLimit(int pos, int pagesize, int sort)
        {
            return this.Connection.Invoke(new GetUnknownAnimalsByOffsetAndLimit(pos, pagesize, sort)).ToObject<List<Animal>>();
        }

        /// <summary>
        /// Returns the raw int; the service casts it to LivestockLevel.
        /// </summary>
        public int getLivestockLevel(int id)
        {
            return this.Connection.Invoke(new GetLivestockLevel(id)).ToObject<int>();
        }

        public int getAnimalHomeLocationId(int animalId)
        {
            return this.Connection.Invoke(new GetAnimalHomeLocationId(animalId)).ToObject<int>();
        }
    }
}
