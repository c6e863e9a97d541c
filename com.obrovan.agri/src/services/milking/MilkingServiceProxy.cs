/*
 * Turns each milking operation into a request object and invokes it on the base class's
 * Connection. Replies are converted with ToObject into a Milking, a list of Milking, or a
 * MilkData. The void operations discard whatever Invoke returns. modifyMilkData is the only method
 * that branches: it picks its request type from the channel version.
 */
using com.obrovan.agri.Rpc.Method.Milking;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.services.milking
{
    public sealed class MilkingServiceProxy : BaseDWebServiceProxy
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MilkingServiceProxy(DWebChannel channel)
            : base(channel)
        { }

        public Milking getLastMilking(int animalId)
        {
            // ToObject honours Milking's JsonConverter attribute, so MilkingConverter decodes the
            // reply.
            return base.Connection.Invoke(new GetLastMilking(animalId)).ToObject<Milking>();
        }

        public Milking addMilking(Milking milking)
        {
            return base.Connection.Invoke(new AddMilking(milking)).ToObject<Milking>();
        }

        public Milking modifyMilking(Milking milking)
        {
            return base.Connection.Invoke(new ModifyMilking(milking)).ToObject<Milking>();
        }

        public List<Milking> getMilkingsForAnimal(int animalId)
        {
            // Each list element is decoded separately through MilkingConverter.
            return base.Connection.Invoke(new GetMilkingsForAnimal(animalId)).ToObject<List<Milking>>();
        }

        public List<Milking> getMilkingsForAnimalSince(int animalId, DateTime dateVisit)
        {
            return base.Connection.Invoke(new GetMilkingsForAnimalSince(animalId, dateVisit)).ToObject<List<Milking>>();
        }

        public List<Milking> getMilkings(DateTime dateVisit)
        {
            return base.Connection.Invoke(new GetMilkings(dateVisit)).ToObject<List<Milking>>();
        }

        public void clear()
        {
            // The Invoke result is not read.
            base.Connection.Invoke(new Clear());
        }

        public void removeMilkings(int animalId)
        {
            base.Connection.Invoke(new RemoveMilkings(animalId));
        }

        public void removeMilking(int animalId, DateTime dateVisit)
        {
            base.Connection.Invoke(new RemoveMilking(animalId, dateVisit));
        }

        public void addMilkData(MilkData setting)
        {
            // Unlike getMilkData, nothing is read back from the reply.
            base.Connection.Invoke(new AddMilkData(setting));
        }

        public MilkData getMilkData(int animalId)
        {
            // MilkData's JsonConverter attribute routes decoding through MilkDataConverter.
            return base.Connection.Invoke(new GetMilkData(animalId)).ToObject<MilkData>();
        }

        public void modifyMilkData(MilkData setting)
        {
            // For example, a channel at version 316 sends ModifyMilkData, while version 317 or
            // higher sends ModifyAnimalMilkSettings. Both requests carry the same MilkData.
            if(base.Channel.Version < 317)
            {
                base.Connection.Invoke(new ModifyMilkData(setting));
            }
            else
            {
                base.Connection.Invoke(new ModifyAnimalMilkSettings(setting));
            }
        }

        public void removeMilkData(int animalId)
        {
            // Removes by animal id only, with no reply read.
            base.Connection.Invoke(new RemoveMilkData(animalId));
        }
    }
}
