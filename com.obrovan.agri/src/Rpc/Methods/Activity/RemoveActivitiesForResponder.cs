/*
 * Builds an activity-module RPC call whose only argument is a Responder stored at construction;
 * unlike the fetch call for a responder, no type value is sent.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    internal class RemoveActivitiesForResponder : BaseActivityRpcMethod
    {
        private readonly Responder _responder;

        public RemoveActivitiesForResponder(Responder responder)
        {
            _responder = responder;
        }

        #region Overrides of BaseRpcMethod

        /// <summary>
        /// Always a one-element list holding the responder exactly as passed in.
        /// </summary>
        protected override List<object> Arguments() => new List<object>
        {
            _responder
        };

        #endregion
    }
}
