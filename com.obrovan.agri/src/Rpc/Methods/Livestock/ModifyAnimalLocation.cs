/*
 * Sends an animal id then a location id; both are int, so swapping the two constructor arguments
 * still compiles but sends them reversed.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class ModifyAnimalLocation : BaseLivestockRpcMethod
    {
        readonly int _animalId;
        readonly int _locationId;
        public ModifyAnimalLocation(int animalId,int locationId)
        {
            _animalId = animalId;
            _locationId = locationId;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _animalId, _locationId };
        }
    }
}
