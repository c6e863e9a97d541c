using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Visit
{
    internal abstract class BaseVisitRpcMethod : BaseRpcMethod
    {
		/// <summary>
		/// Returns the server module name
		/// </summary>
		protected override string ModuleName() { return "visit"; }
    }
}
