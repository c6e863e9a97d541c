/*
 * Neck variant that reuses the leg responder request whole, with the same module and the same
 * single Responder argument.
 */
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    internal class GetNeckErrorFlagsOfResponder : GetLegErrorFlagsOfResponder
    {
        public GetNeckErrorFlagsOfResponder(Responder responder) : base(responder)
        {
        }
    }
}
