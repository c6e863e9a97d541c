/*
 * Requests the attention string for a set of neck error flags. The LabelNeckErrorFlags value given
 * to the constructor is the only element that Arguments returns, and it is sent under the
 * labelerrorflags module.
 */
using System.Collections.Generic;
using com.obrovan.agri.services.labels.domain;

namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    using Contracts.Rpc.Methods.LabelErrorFlags;

    internal class GetNeckLabelErrorAttentionString: BaseLabelErrorFlagsRpcMethod
    {
        private readonly LabelNeckErrorFlags _flags;

        public GetNeckLabelErrorAttentionString(LabelNeckErrorFlags flags)
        {
            _flags = flags;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _flags };
        }
    }
}
