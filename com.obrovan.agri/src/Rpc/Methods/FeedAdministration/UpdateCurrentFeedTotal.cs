/*
 * Defines an RPC method that carries an animal id, a feed type id, a feeding location category and
 * a feed total, all set once in the constructor.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedAdministration;
using com.obrovan.agri.feeding;

namespace com.obrovan.agri.Rpc.Methods.FeedAdministration
{
    internal class UpdateCurrentFeedTotal : BaseFeedAdministrationRpcMethod
    {
        private readonly int _animalId;
        private readonly int _feedTypeId;
        private readonly FeedingLocationCategory _category;
        private readonly int _feedTotal;

        public UpdateCurrentFeedTotal(int animalId, int feedTypeId, FeedingLocationCategory category, int feedTotal)
        {
            _animalId = animalId;
            _feedTypeId = feedTypeId;
            _category = category;
            _feedTotal = feedTotal;
        }

        protected override List<object> Arguments()
        {
            // The list is positional, so the order here fixes which value the receiver reads for
            // each parameter. Reordering it silently swaps the meanings of the ints.
            return new List<object> { _animalId, _feedTypeId, _category, _feedTotal };
        }
    }
}
