/*
 * Builds an activity-module RPC call whose arguments are an animal id and a boolean flag, in that
 * order. Both values are captured at construction and cannot change afterward.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class GetHeatDetectionHistoryItems : BaseActivityRpcMethod
    {
        private readonly int _animalId;
        /// <summary>
        /// Forwarded unchanged as the second argument; this class does not interpret it.
        /// </summary>
        private readonly bool _includingNotInHeat;

        public GetHeatDetectionHistoryItems(int animalId, bool includingNotInHeat)
        {
            _animalId = animalId;
            _includingNotInHeat = includingNotInHeat;
        }

        #region Overrides of BaseRpcMethod

        protected override List<object> Arguments() => new List<object>
        {
            _animalId, 
            _includingNotInHeat
        };

        #endregion
    }
}
