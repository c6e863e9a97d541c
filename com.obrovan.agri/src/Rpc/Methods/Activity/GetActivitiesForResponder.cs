/*
 * Builds an activity-module RPC call whose arguments are a Responder and an integer type. Both
 * values are fixed at construction and handed to BaseRpcMethod through Arguments.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class GetActivitiesForResponder : BaseActivityRpcMethod
    {
        private readonly Responder _responder;
        private readonly int _type;

        public GetActivitiesForResponder(Responder responder, int type)
        {
            _responder = responder;
            _type = type;
        }

        #region Overrides of BaseRpcMethod

        /// <summary>
        /// The responder comes first and the type second; the list is rebuilt on each call from the
        /// read-only fields.
        /// </summary>
        protected override List<object> Arguments() => new List<object>
        {
            _responder,
            _type
        };

        #endregion
    }
}
