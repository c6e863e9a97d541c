/*
 * Wraps one Group as the single positional argument of a livestock RPC call; ModifyGroup
 * subclasses it, so both send the same argument list.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;
using com.obrovan.agri.services.livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class AddGroup : BaseLivestockRpcMethod
    {
        readonly Group _group;
        public AddGroup(Group group)
        {
            _group = group;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _group };
        }
    }
}
