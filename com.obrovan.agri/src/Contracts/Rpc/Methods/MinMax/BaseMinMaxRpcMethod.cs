/*
 * Base for RPC request classes whose calls are routed to the server module named minmax.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.MinMax
{
	internal abstract class BaseMinMaxRpcMethod : BaseRpcMethod
	{
	    protected override string ModuleName()
	    {
	        return "minmax";
	    }
	}
}
