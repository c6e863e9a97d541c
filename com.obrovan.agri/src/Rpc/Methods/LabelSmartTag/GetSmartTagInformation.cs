/*
 * Requests smart tag information for one responder. The constructor keeps the Responder object,
 * and Arguments sends it as the only element of the argument list under the labelsmarttag module.
 */
using System.Collections.Generic;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.LabelSmartTag
{
    using Contracts.Rpc.Methods.LabelSmartTag;

    internal class GetSmartTagInformation : BaseLabelSmartTagRpcMethod
    {
        private readonly Responder _responder;

        public GetSmartTagInformation(Responder responder)
        {
            _responder = responder;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _responder };
        }
    }
}
