/*
 * Packages a request for an animal's summaries as an RPC method of the rumination module, with the
 * animal id, the last date and the summary count as its call arguments.
 */
using System;
using System.Collections.Generic;
using rumination.Contracts.Rpc.Methods.Rumination;

namespace com.obrovan.agri.rumination.Rpc.Methods.Rumination
{
    internal class GetAnimalSummaries : BaseRuminationRpcMethod
    {
        private readonly int _animalId;
        private readonly DateTime _lastDate;
        private readonly int _numberOfSummaries;

        public GetAnimalSummaries(int animalId, DateTime lastDate, int numberOfSummaries)
        {
            _animalId = animalId;
            _lastDate = lastDate;
            _numberOfSummaries = numberOfSummaries;
        }

        protected override List<object> Arguments()
        {
            // The order of the arguments matters: animal id, last date, then count.
            return new List<object>() { _animalId, _lastDate, _numberOfSummaries };
        }
    }
}
