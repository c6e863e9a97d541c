/*
 * A routing-module call that sends no arguments and has no fields of its own.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.Routing;

namespace com.obrovan.agri.Rpc.Methods.Routing
{
    internal class GetNumberOfAnimalsOnLocations : BaseRoutingRpcMethod
    {
        public GetNumberOfAnimalsOnLocations()
        {
        }
    }
}
