using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCalendarEvents : BaseCalendarRpcMethod
	{
		/// Animal identifier.
		private readonly int _animalId;
		/// If true only events for the current cycle will be returned
		private readonly bool _currentCycle;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetCalendarEvents"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		/// <param name="currentCycle">Current cycle.</param>
		public GetCalendarEvents(int animalId, bool currentCycle)
		{
			_animalId = animalId;
			_currentCycle = currentCycle;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _animalId, _currentCycle } ;
		}
	}
}
