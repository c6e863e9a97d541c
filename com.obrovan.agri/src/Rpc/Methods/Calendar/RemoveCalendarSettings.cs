using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class RemoveCalendarSettings : GetCalendarSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.RemoveCalendarSettings"/> class.
		/// </summary>
		/// <param name="livestockId">Livestock identifier.</param>
		public RemoveCalendarSettings(int livestockId) : base(livestockId) { }
	}
}
