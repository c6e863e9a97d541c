using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.agri.Contracts.Serializer.Calendar.Domain;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// Pregnancy check event converter
	/// </summary>
	internal class PregnancyCheckEventConverter : BaseCalendarEventConverter<PregnancyCheckEvent> {
		/// Pregnancy check result identifier
		private const string PregnancyCheckResult = "pregnancy_check_result";

		/// <summary>
		/// Pregnancy version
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
		protected override void WriteJson(ref JObject o, ref PregnancyCheckEvent value, JsonSerializer serializer)
		{
			WriteBase(ref o, ref value, serializer);
			o.Add(PregnancyCheckResult, (int)value.PregnancyCheckResult);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override PregnancyCheckEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			var result = ReadBase(ref data, version, serializer);
			result.PregnancyCheckResult = data[PregnancyCheckResult].ToObject<PregnancyCheckResult>();
			return result;

		}
	}
}
