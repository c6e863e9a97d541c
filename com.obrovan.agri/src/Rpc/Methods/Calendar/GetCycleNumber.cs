using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCycleNumber : BaseAnimalCalendarRpcMethod
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetCycleNumber"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		public GetCycleNumber(int animalId) : base(animalId) { }
	}
}
