/*
 * Base for request classes; ModuleName routes every derived call to the feedadministration module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedAdministration
{
	internal abstract class BaseFeedAdministrationRpcMethod : BaseRpcMethod
	{
	    protected override string ModuleName()
	    {
	        return "feedadministration";
	    }
	}
}
