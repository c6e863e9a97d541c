/*
 * Sends one group id as the only argument; GetGroupSummary, RemoveGroup and
 * SetUnknownAnimalsGroupId subclass it and send the same single int.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetGroup : BaseLivestockRpcMethod
    {
        readonly int _groupId;
        public GetGroup(int groupId)
        {
            _groupId = groupId;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _groupId };
        }
    }
}
