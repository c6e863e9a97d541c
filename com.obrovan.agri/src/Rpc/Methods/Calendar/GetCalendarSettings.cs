using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCalendarSettings : BaseCalendarRpcMethod
	{
		/// Livestock identifier.
		private readonly int _livestockId;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetCalendarSettings"/> class.
		/// </summary>
		/// <param name="livestockId">Livestock identifier.</param>
		public GetCalendarSettings(int livestockId)
		{
			_livestockId = livestockId;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _livestockId } ;
		}
	}
}
