using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetAnimalStatus : BaseAnimalCalendarRpcMethod
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.GetAnimalStatus"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		public GetAnimalStatus(int animalId) : base(animalId) { }
	}
}
