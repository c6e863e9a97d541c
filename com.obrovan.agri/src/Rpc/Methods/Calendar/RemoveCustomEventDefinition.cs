using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class RemoveCustomEventDefinition : BaseCalendarRpcMethod
	{
		/// Custom event identifier.
		private readonly int _customEventId;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.RemoveCustomEventDefinition"/> class.
		/// </summary>
		/// <param name="customEventId">Custom event identifier.</param>
		public RemoveCustomEventDefinition(int customEventId)
		{
			_customEventId = customEventId;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _customEventId } ;
		}
	}
}
