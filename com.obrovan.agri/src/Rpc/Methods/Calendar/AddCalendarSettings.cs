using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class AddCalendarSettings : BaseCalendarRpcMethod
	{
		/// Calendar setting.
		private readonly CalendarSettings _calendarSettings;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.AddCalendarSettings"/> class.
		/// </summary>
		/// <param name="calendarSettings">Calendar settings.</param>
		public AddCalendarSettings(CalendarSettings calendarSettings)
		{
			_calendarSettings = calendarSettings;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _calendarSettings } ;
		}
	}
}
