using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class ModifyCustomEventDefinition : AddCustomEventDefinition
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Rpc.Methods.Calendar.ModifyCustomEventDefinition"/> class.
		/// </summary>
		/// <param name="customEvent">Custom event.</param>
		public ModifyCustomEventDefinition(CustomEventDefinition customEvent) : base(customEvent) { }
	}
}
