using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetExpectedDryoffDate : BaseAnimalCalendarRpcMethod
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetExpectedDryoffDate"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		public GetExpectedDryoffDate(int animalId) : base(animalId) { }
	}
}
