/*
 * A routing-module call that carries a Location object and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Routing;
using com.obrovan.agri.services.routing;

namespace com.obrovan.agri.Rpc.Methods.Routing
{
    internal class AddLocation : BaseRoutingRpcMethod
    {
        private readonly Location _location;

        public AddLocation(Location location)
        {
            _location = location;
        }

        /// <summary>
        /// Puts the stored reference into the list as it is, so any change made to that Location
        /// before sending still shows up.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_location};
        }
    }
}
