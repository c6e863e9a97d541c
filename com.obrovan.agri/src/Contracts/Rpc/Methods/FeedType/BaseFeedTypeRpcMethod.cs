/*
 * Base for request classes; ModuleName sends every derived call to the feedtype module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedType
{
    internal abstract class BaseFeedTypeRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feedtype";
        }
	}
}
