/*
 * Builds an activity-module RPC call for one animal over a time range. The animal id, start and
 * end are stored read-only and returned by Arguments in that order.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class GetLegActivityAnimalSummariesWithPhysicalGroupingAverages : BaseActivityRpcMethod
    {
        private readonly int _animalId;
        private readonly DateTime _start;
        private readonly DateTime _end;

        public GetLegActivityAnimalSummariesWithPhysicalGroupingAverages(int animalId, DateTime start, DateTime end)
        {
            _animalId = animalId;
            _start = start;
            _end = end;
        }

        #region Overrides of BaseRpcMethod

        /// <summary>
        /// The range is forwarded as given, with no check here that start comes before end.
        /// </summary>
        protected override List<object> Arguments() => new List<object> {_animalId, _start, _end};

        #endregion
    }
}
