/*
 * Stores a list number and animal numbers and returns them, in that order, as the RPC arguments.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Contracts.Rpc.Methods.AnimalList
{
    internal abstract class BaseAnimalAnimalListRpcMethod : BaseAnimalListRpcMethod
    {
       private readonly int _listNumber;
       /// <summary>
       /// Stored by reference, so later changes by the caller show up in Arguments.
       /// </summary>
       private readonly List<int> _animalNumbers;

        protected BaseAnimalAnimalListRpcMethod(int listNumber, List<int> animalNumbers)
        {
            _listNumber = listNumber;
            _animalNumbers = animalNumbers;
        }
         
        protected override List<object> Arguments()
        {
            return new List<object> {_listNumber, _animalNumbers};
        }
    }
}
