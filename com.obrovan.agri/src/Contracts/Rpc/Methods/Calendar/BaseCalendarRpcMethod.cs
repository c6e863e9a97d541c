using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Calendar
{
	/// <summary>
	/// Base calendar rpc method.
	/// </summary>
	internal abstract class BaseCalendarRpcMethod : BaseRpcMethod
	{
		/// <summary>
		/// Modules the name.
		/// </summary>
		/// <returns>The name.</returns>
		protected override string ModuleName()
		{
			return "calendar";
		}
	}
}
