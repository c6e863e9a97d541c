using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.agri.Contracts.Serializer.Calendar.Domain;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// Insemination event converter
	/// </summary>
	internal class InseminationEventConverter : BaseCalendarEventConverter<InseminationEvent> {
		/// Sire variable.
		private const string Sire = "sire";

		/// <summary>
		/// How should we write our object to json
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="value">Value.</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteJson(ref JObject o, ref InseminationEvent value, JsonSerializer serializer)
		{
			WriteBase(ref o, ref value, serializer);
			o.Add(Sire, value.Sire);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override InseminationEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			var result = ReadBase(ref data, version, serializer);
			result.Sire = data[Sire].ToObject<string>();
			return result;
		}

		/// <summary>
		/// What is the version of the Extended class
		/// </summary>
		/// <returns>The version number</returns>
		protected override short ExtendedVersion()
		{
			return 1;
		}
	}
}
