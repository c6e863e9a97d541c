/*
 * Requests label statistics for one responder. The constructor keeps the Responder object, and
 * Arguments sends it as the only argument under the labelstatistics module.
 */
using System.Collections.Generic;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.LabelStatistics
{
    using Contracts.Rpc.Methods.LabelStatistics;

    internal class GetLabelStatistics : BaseLabelStatisticsRpcMethod
    {
        private readonly Responder _responder;

        public GetLabelStatistics(Responder responder)
        {
            _responder = responder;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _responder };
        }
    }
}
