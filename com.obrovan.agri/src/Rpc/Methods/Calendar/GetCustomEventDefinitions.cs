/*
 * Calendar-module RPC method with no arguments of its own; everything comes from its base.
 */
using com.obrovan.agri.Contracts.Rpc.Methods.Calendar;

namespace com.obrovan.agri.Rpc.Methods.Calendar
{
	internal class GetCustomEventDefinitions : BaseCalendarRpcMethod { }
}
