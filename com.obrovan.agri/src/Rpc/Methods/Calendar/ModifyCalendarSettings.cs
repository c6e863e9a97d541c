using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class ModifyCalendarSettings : AddCalendarSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.ModifyCalendarSettings"/> class.
		/// </summary>
		/// <param name="calendarSettings">Calendar settings.</param>
		public ModifyCalendarSettings(CalendarSettings calendarSettings) : base(calendarSettings) { }
	}
}
