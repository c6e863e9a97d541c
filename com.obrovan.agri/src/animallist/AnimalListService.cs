using System.Collections.Generic;

using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.animallist
{
    /// <summary>
    /// Animallist service in the DWeb
    /// </summary>
    
    public class AnimalListService : BaseDWebService<AnimalListServiceProxy>, IAnimalListService
    {
        public AnimalListService()
            : this(DWebChannel.GetChannel())
        {
        }

        public AnimalListService(DWebChannel channel)
            : base(new AnimalListServiceProxy(channel))
        {
        }        

        /// <summary>
        /// Add animals by animal number to an animal list.
        /// </summary>
        #pragma warning disable 1591
        public void AddAnimals(int listNumber, List<int> animalNumbers)
        {
            ServiceProxy.addAnimals(listNumber, animalNumbers);
        }

        /// <summary>
        /// Remove animals by animal number from an animal list.
        /// </summary>
        #pragma warning disable 1591
        public void RemoveAnimals(int listNumber, List<int> animalNumbers)
        {
            ServiceProxy.removeAnimals(listNumber, animalNumbers);
        }

        /// <summary>
        /// Replace animals in list by a new list of animals. The old list is completely removed.
        /// </summary>
        #pragma warning disable 1591
        public void SetAnimals(int listNumber, List<int> animalNumbers)
        {
            ServiceProxy.setAnimals(listNumber, animalNumbers);
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }
    }
}
