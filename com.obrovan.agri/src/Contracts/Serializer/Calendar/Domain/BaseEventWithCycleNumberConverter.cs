using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Contracts.Serializer.Calendar.Domain
{
	/// Base event with cycle number converter.
	internal abstract class BaseEventWithCycleNumberConverter<T> : BaseCalendarEventConverter<T>
		where T : EventWithCycleNumber, new()
	{
		/// <summary>
		/// Cycle number.
		/// </summary>
		private const string CycleNumber = "cycle_number";

		/// <summary>
		/// How to we write from our object to json.
		/// </summary>
		/// <param name="o">The object output.</param>
		/// <param name="value">The input value</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteBase(ref JObject o, ref T value, JsonSerializer serializer)
		{
			base.WriteBase(ref o, ref value, serializer);
			o.Add(CycleNumber, value.CycleNumber);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override T ReadBase(ref JObject data, short version, JsonSerializer serializer)
		{
			var result = base.ReadBase(ref data, version, serializer);
			result.CycleNumber = data[CycleNumber].ToObject<int?>();
			return result;
		}
	}  
}
