/*
 * Builds an activity-module RPC call carrying an animal id and a start time. Both are stored
 * read-only at construction and returned by Arguments in that order.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class GetActivitiesSince : BaseActivityRpcMethod
    {
        private readonly int _animalId;
        private readonly DateTime _startTime;

        public GetActivitiesSince(int animalId, DateTime startTime)
        {
            _animalId = animalId;
            _startTime = startTime;
        }

        #region Overrides of BaseRpcMethod

        /// <summary>
        /// The DateTime goes into the list as given, with its Kind unchanged; nothing here converts
        /// it to another time zone.
        /// </summary>
        protected override List<object> Arguments() => new List<object>
        {
            _animalId, 
            _startTime
        };

        #endregion
    }
}
