/*
 * Sends the requested maximum responder count as a single int; no range check happens here before
 * sending.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class SetMaxResponders : BaseLivestockRpcMethod
    {
        readonly int _max;
        public SetMaxResponders(int max)
        {
            _max = max;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _max };
        }
    }
}
