/*
 * Builds the arguments for a feed day totals call: a number of days, optionally followed by an
 * animal id and then a feed type id.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedAdministration;

namespace com.obrovan.agri.Rpc.Methods.FeedAdministration
{
    internal class GetFeedDayTotalsForNumberOfDays : BaseFeedAdministrationRpcMethod
    {
        private readonly int _days;
        private readonly int? _animalId;
        private readonly int? _feedTypeId;

        public GetFeedDayTotalsForNumberOfDays(int days)
        {
            _days = days;
        }

        /// <summary>
        /// Each constructor chains to the previous one, so a feed type can only be given together
        /// with an animal.
        /// </summary>
        public GetFeedDayTotalsForNumberOfDays(int days, int animalId) : this(days)
        {
            _animalId = animalId;
        }

        public GetFeedDayTotalsForNumberOfDays(int days, int animalId, int feedTypeId) : this(days, animalId)
        {
            _feedTypeId = feedTypeId;
        }

        /// <summary>
        /// Arguments are positional. (7) sends [7], (7, 12) sends [7, 12], and (7, 12, 3) sends [7,
        /// 12, 3]. A feed type can never take the animal's position, because it is only set after
        /// an animal.
        /// </summary>
        protected override List<object> Arguments()
        {
            var list = new List<object> { _days };
            if (_animalId.HasValue)
            {
                list.Add(_animalId.Value);
            }
            if (_feedTypeId.HasValue)
            {
                list.Add(_feedTypeId.Value);
            }
            return list;
        }
    }
}
