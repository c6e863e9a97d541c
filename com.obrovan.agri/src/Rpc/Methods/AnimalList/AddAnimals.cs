/*
 * RPC method built by the proxy's addAnimals; it only forwards the list number and animal numbers
 * to its base.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.AnimalList;

using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.AnimalList
{
    #pragma warning disable 1591
    internal class AddAnimals : BaseAnimalAnimalListRpcMethod
    {
        public AddAnimals(int listNumber, List<int> animalNumbers) : base(listNumber,
            animalNumbers)
        {
        }
    }
}
