using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetLastEventOfType : BaseCalendarRpcMethod
	{
		/// Animal identifier.
		private readonly int _animalId;
		/// Json event class name.
		private readonly string _classString;
		///The current cycle.
		private readonly bool _currentCycle;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetLastEventOfType"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		/// <param name="classString">Class string.</param>
		/// <param name="currentCycle">If set to <c>true</c> current cycle.</param>
		public GetLastEventOfType(int animalId, string classString, bool currentCycle)
		{
			_animalId = animalId;
			_classString = classString;
			_currentCycle = currentCycle;
		}

		/// <summary>
		/// Gets a list of the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _animalId, _classString, _currentCycle } ;
		}
	}
}
