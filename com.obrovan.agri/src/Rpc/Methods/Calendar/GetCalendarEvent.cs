using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCalendarEvent : BaseCalendarRpcMethod
	{
		/// Calender event identifier.
		private readonly int _calenderEventId;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetCalendarEvent"/> class.
		/// </summary>
		/// <param name="calenderEventId">Calender event identifier.</param>
		public GetCalendarEvent(int calenderEventId)
		{
			_calenderEventId = calenderEventId;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _calenderEventId } ;
		}
	}
}
