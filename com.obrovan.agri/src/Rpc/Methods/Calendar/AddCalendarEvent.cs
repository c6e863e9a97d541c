using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class AddCalendarEvent : BaseCalendarRpcMethod
	{
		/// Calendar event.
		private readonly CalendarEvent _calendarEvent;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.AddCalendarEvent"/> class.
		/// </summary>
		/// <param name="calendarEvent">Calendar event.</param>
		public AddCalendarEvent(CalendarEvent calendarEvent)
		{
			_calendarEvent = calendarEvent;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _calendarEvent } ;
		}
	}
}
