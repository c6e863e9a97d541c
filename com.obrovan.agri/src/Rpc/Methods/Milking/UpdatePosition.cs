/*
 * A milking-module ("Mpc") call that sends a position number together with a Responder identifier.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Milking;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.Rpc.Methods.Milking
{
    internal class UpdatePosition : BaseMilkingRpcMethod
    {
        private readonly int _position;
        private readonly Responder _responder;

        public UpdatePosition(int position, Responder responder)
        {
            _position = position;
            _responder = responder;
        }

        /// <summary>
        /// Lists the position first and the responder second, which is the constructor's order; the
        /// int is boxed into the object list.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_position, _responder};
        }
    }
}
