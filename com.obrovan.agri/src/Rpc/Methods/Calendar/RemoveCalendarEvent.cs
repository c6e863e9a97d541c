using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class RemoveCalendarEvent : GetCalendarEvent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.RemoveCalendarEvent"/> class.
		/// </summary>
		/// <param name="calenderEventId">Calender event identifier.</param>
		public RemoveCalendarEvent(int calenderEventId) : base(calenderEventId) { }
	}
}
