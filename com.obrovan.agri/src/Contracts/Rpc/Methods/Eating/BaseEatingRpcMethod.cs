/*
 * Ties every eating RPC method to the module name "eating" through one override.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Eating
{
	internal abstract class BaseEatingRpcMethod : BaseRpcMethod
	{
		protected override string ModuleName()
		{
			return "eating";
		}
	}
}
