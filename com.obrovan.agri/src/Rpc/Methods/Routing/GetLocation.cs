/*
 * A routing-module call that carries one location id and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Routing;

namespace com.obrovan.agri.Rpc.Methods.Routing
{
    internal class GetLocation : BaseRoutingRpcMethod
    {
        private readonly int _locationId;

        public GetLocation(int locationId)
        {
            _locationId = locationId;
        }

        /// <summary>
        /// Boxes the int id into a new one-element list on each call.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_locationId};
        }
    }
}
