/*
 * Requests statistics for all labels. The constructor stores an integer limit, and Arguments
 * passes it on as the only argument under labelstatistics, with no range check.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.LabelStatistics
{
    using Contracts.Rpc.Methods.LabelStatistics;

    internal class GetAllLabelStatistics : BaseLabelStatisticsRpcMethod
    {
        private readonly int _limit;

        public GetAllLabelStatistics(int limit)
        {
            _limit = limit;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _limit };
        }
    }
}
