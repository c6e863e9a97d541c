using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.agri.Contracts.Serializer.Calendar.Domain;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// HeatEvent Converter
	/// </summary>
	internal class HeatEventConverter : BaseCalendarEventConverter<HeatEvent> {
		/// <summary>
		/// What is the version of the extended class
		/// </summary>
		/// <returns>The version number</returns>
		protected override short ExtendedVersion()
		{
			return 1;
		}

		/// <summary>
		/// How should we write our object to json
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="value">Value.</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteJson(ref JObject o, ref HeatEvent value, JsonSerializer serializer)
		{
			WriteBase(ref o, ref value, serializer);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override HeatEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return ReadBase(ref data, version, serializer);
		}
	}
}
