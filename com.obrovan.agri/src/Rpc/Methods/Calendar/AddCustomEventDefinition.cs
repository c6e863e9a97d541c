using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class AddCustomEventDefinition : BaseCalendarRpcMethod
	{
		/// Custom event.
		private readonly CustomEventDefinition _customEvent;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.AddCustomEventDefinition"/> class.
		/// </summary>
		/// <param name="customEvent">Custom event.</param>
		public AddCustomEventDefinition(CustomEventDefinition customEvent)
		{
			_customEvent = customEvent;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _customEvent } ;
		}
	}
}
