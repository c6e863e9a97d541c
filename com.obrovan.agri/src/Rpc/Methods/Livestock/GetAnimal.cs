/*
 * Sends one animal id as the only argument; GetAnimalHomeLocationId and RemoveAnimal subclass it,
 * so they send the same single int.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetAnimal : BaseLivestockRpcMethod
    {
        readonly int _animalId;
        public GetAnimal(int animalId)
        {
            _animalId = animalId;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _animalId };
        }
    }
}
