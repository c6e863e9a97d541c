/*
 * Builds an activity-module RPC call with two integer arguments, an animal id followed by a type
 * code, both captured read-only at construction.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class GetLactivatorData : BaseActivityRpcMethod
    {
        private readonly int _animalId;
        /// <summary>
        /// A plain int, not a LactivatorActivityTypes value, so no range check is made before it is
        /// sent.
        /// </summary>
        private readonly int _type;

        public GetLactivatorData(int animalId, int type)
        {
            _animalId = animalId;
            _type = type;
        }

        #region Overrides of BaseRpcMethod

        protected override List<object> Arguments() => new List<object>
        {
            _animalId, 
            _type
        };

        #endregion
    }
}
