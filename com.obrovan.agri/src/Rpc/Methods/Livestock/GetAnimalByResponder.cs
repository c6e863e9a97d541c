/*
 * Sends one Responder as the sole argument of the livestock RPC call; it is stored at construction
 * and returned unchanged by Arguments.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetAnimalByResponder : BaseLivestockRpcMethod
    {
        readonly Responder _responder;

        public GetAnimalByResponder(Responder responder)
        {
            _responder = responder;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _responder };
        }
    }
}
