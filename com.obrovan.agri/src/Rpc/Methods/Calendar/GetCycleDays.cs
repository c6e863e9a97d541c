using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCycleDays : BaseAnimalCalendarRpcMethod
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetCycleDays"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		public GetCycleDays(int animalId) : base(animalId) { }
	}
}
