using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetExpectedCalvingDate : BaseAnimalCalendarRpcMethod
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetExpectedCalvingDate"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		public GetExpectedCalvingDate(int animalId) : base(animalId) { }
	}
}
