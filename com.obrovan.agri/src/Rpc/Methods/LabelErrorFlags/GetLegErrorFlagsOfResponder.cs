/*
 * Requests leg error flags for one responder. The constructor keeps the Responder object, and
 * Arguments sends it as a single-element list under the labelerrorflags module.
 * GetNeckErrorFlagsOfResponder inherits this behaviour without changes.
 */
using System.Collections.Generic;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    using Contracts.Rpc.Methods.LabelErrorFlags;

    internal class GetLegErrorFlagsOfResponder : BaseLabelErrorFlagsRpcMethod
    {
        private readonly Responder _responder;

        public GetLegErrorFlagsOfResponder(Responder responder)
        {
            _responder = responder;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _responder };
        }
    }
}
