/*
 * A routing-module call that carries one location number and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Routing;

namespace com.obrovan.agri.Rpc.Methods.Routing
{
    internal class GetLocationByNumber : BaseRoutingRpcMethod
    {
        private readonly int _number;

        public GetLocationByNumber(int number)
        {
            _number = number;
        }

        /// <summary>
        /// Boxes the int number into a new one-element list on each call.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_number};
        }
    }
}
