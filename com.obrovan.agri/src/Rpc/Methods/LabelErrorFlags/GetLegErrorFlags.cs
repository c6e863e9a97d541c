/*
 * Requests leg error flags by numeric id. The constructor stores the id, and Arguments sends it as
 * the only argument under the labelerrorflags module. GetNeckErrorFlags reuses this class
 * unchanged.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    using Contracts.Rpc.Methods.LabelErrorFlags;

    internal class GetLegErrorFlags : BaseLabelErrorFlagsRpcMethod
    {
        private readonly int _id;

        public GetLegErrorFlags(int id)
        {
            _id = id;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _id };
        }
    }
}
