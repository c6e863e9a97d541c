/*
 * Sends one plain int id as the only argument, with no check on its value before it is sent.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetLivestockLevel : BaseLivestockRpcMethod
    {
        readonly int _id;
        public GetLivestockLevel(int id)
        {
            _id = id;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _id };
        }
    }
}
