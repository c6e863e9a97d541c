/*
 * Builds the arguments for an RPC call that fetches current-day feed data: with no filter, for one
 * animal, or for one animal and one feed type.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedAdministration;
using com.obrovan.agri.feeding.administration;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedAdministration
{
    internal class GetFeedDataCurrentDay : BaseFeedAdministrationRpcMethod
    {
        private readonly int? _animalId;
        private readonly int? _feedTypeId;

        public GetFeedDataCurrentDay()
        {
        }

        public GetFeedDataCurrentDay(int animalId) : this()
        {
            _animalId = animalId;
        }

        /// <summary>
        /// Chains to the animal-id constructor, so a feed type id is never sent without an animal
        /// id.
        /// </summary>
        public GetFeedDataCurrentDay(int animalId, int feedTypeId) : this(animalId)
        {
            _feedTypeId = feedTypeId;
        }
        protected override List<object> Arguments()
        {
            var list = new List<object>();
            // Ids that were never set are left out rather than sent as null: no ids gives [], (7)
            // gives [7], and (7, 3) gives [7, 3].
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
