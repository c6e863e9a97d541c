using System.Collections.Generic;

namespace com.obrovan.agri.animallist
{
    /// <summary>
    /// Animallist Service in the DWeb
    /// </summary>
    
    public interface IAnimalListService
    {
        /// <summary>
        /// Add animals by animal number to an animal list.
        /// </summary>
        #pragma warning disable 1591
        void AddAnimals(int listNumber, List<int> animalNumbers);

        /// <summary>
        /// Replace animals in list by a new list of animals. The old list is completely removed.
        /// </summary>
        #pragma warning disable 1591
        void SetAnimals(int listNumber, List<int> animalNumbers);

        /// <summary>
        /// Remove animals by animal number from an animal list.
        /// </summary>
        #pragma warning disable 1591
        void RemoveAnimals(int listNumber, List<int> animalNumbers);             
    }
}
