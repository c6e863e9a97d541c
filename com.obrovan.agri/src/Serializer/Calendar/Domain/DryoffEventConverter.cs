using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.agri.Contracts.Serializer.Calendar.Domain;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// Dry off event converter
	/// </summary>
	internal class DryoffEventConverter : BaseCalendarEventConverter<DryoffEvent> {

		/// <summary>
		/// What is the current version of the Extended class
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
		protected override void WriteJson(ref JObject o, ref DryoffEvent value, JsonSerializer serializer)
		{
			WriteBase(ref o, ref value, serializer);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override DryoffEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return ReadBase(ref data, version, serializer);
		}
	}
}
