/*
 * Wraps one Animal as the single positional argument of a livestock RPC call; ModifyAnimal
 * subclasses it, so both send the same argument list.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;
using com.obrovan.agri.services.livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class AddAnimal : BaseLivestockRpcMethod
    {
        readonly Animal _animal;

        public AddAnimal(Animal animal)
        {
            _animal = animal;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _animal };
        }
    }
}
