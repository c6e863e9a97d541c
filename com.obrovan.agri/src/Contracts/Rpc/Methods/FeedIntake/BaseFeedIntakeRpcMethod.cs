/*
 * Base for request classes; ModuleName sends every derived call to the feedintake module.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.FeedIntake
{
	internal abstract class BaseFeedIntakeRpcMethod : BaseRpcMethod
	{
        protected override string ModuleName()
        {
            return "feedintake";
        }
	}
}
