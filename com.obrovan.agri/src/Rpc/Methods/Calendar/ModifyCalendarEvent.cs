using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class ModifyCalendarEvent : AddCalendarEvent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.ModifyCalendarEvent"/> class.
		/// </summary>
		/// <param name="calendarEvent">Calendar event.</param>
		public ModifyCalendarEvent(CalendarEvent calendarEvent) : base(calendarEvent) { }
	}
}
