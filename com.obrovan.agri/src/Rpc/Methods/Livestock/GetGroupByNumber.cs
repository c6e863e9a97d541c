/*
 * Sends a group user number and a find-by mode as two ints, in that order, the same argument
 * layout GetAnimalByNumber uses for animals.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetGroupByNumber : BaseLivestockRpcMethod
    {
        readonly int _number;
        readonly int _findBy;

        public GetGroupByNumber(int number,int findBy)
        {
            _number = number;
            _findBy = findBy;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _number, _findBy };
        }
    }
}
