/*
 * Turns each list call from AnimalListService into an AddAnimals, SetAnimals or RemoveAnimals RPC
 * object and passes it to the connection's Invoke.
 */
using com.obrovan.agri.Rpc.Methods.AnimalList;

using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

using System.Collections.Generic;

namespace com.obrovan.agri.animallist
{
    /// <summary>
    /// Animallist Proxy called by DWeb
    /// </summary>
    public class AnimalListServiceProxy : BaseDWebServiceProxy
    {
        public AnimalListServiceProxy(DWebChannel channel)
            : base(channel)
        {
        }

        /// Javascript API adapters
        #pragma warning disable 1591
        public void addAnimals(int listNumber, List<int> animalNumbers)
        {
            // A new method object is built per call, carrying the caller's list by reference.
            Connection.Invoke(new AddAnimals(listNumber, animalNumbers));
        }
        #pragma warning disable 1591        
        public void setAnimals(int listNumber, List<int> animalNumbers)
        {
            Connection.Invoke(new SetAnimals(listNumber, animalNumbers));
        }
        #pragma warning disable 1591
        public void removeAnimals(int listNumber, List<int> animalNumbers)
        {
            // Invoke's result, if any, is not used, so these methods return nothing to
            // AnimalListService.
            Connection.Invoke(new RemoveAnimals(listNumber, animalNumbers));
        }
    }
}
