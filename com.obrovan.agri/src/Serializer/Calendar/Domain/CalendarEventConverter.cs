using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.dweb.Contracts.Serializer;

using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// Serializer for the calendar event. This should never be used for serializing, because it is an abstract class.
	/// </summary>
	internal class CalendarEventConverter : BaseJsonConverter<CalendarEvent>
	{
		/// <summary>
		/// Check which version the Serialisation is on
		/// </summary>
		/// <returns>The version number</returns>
		protected override short Version()
		{
			return 1;
		}

		/// <summary>
		/// Checks whether or not to check Object type.
		/// Returns false because this is an abstract class
		/// </summary>
		/// <returns><c>true</c>, if object type should be check, <c>false</c> otherwise.</returns>
		protected override bool CheckObType()
		{
			return false;
		}

		/// <summary>
		/// How should we write our object to json
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="value">Value.</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteJson(ref JObject o, ref CalendarEvent value, JsonSerializer serializer)
		{
			throw new Exception("This should not be possible.");
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override CalendarEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			var objectType = GetJsonObType(data);

			if (objectType == typeof(BirthEvent).Name)
			{
				return data.ToObject<BirthEvent>();
			}

			if (objectType == typeof(CalvingEvent).Name)
			{
				return data.ToObject<CalvingEvent>();
			}

			if (objectType == typeof(CustomEvent).Name)
			{
				return data.ToObject<CustomEvent>();
			}

			if (objectType == typeof(DryoffEvent).Name)
			{
				return data.ToObject<DryoffEvent>();
			}

			if (objectType == typeof(HeatEvent).Name)
			{
				return data.ToObject<HeatEvent>();
			}

			if (objectType == typeof(InseminationEvent).Name)
			{
				return data.ToObject<InseminationEvent>();
			}

			if (objectType == typeof(KeepOpenEvent).Name)
			{
				return data.ToObject<KeepOpenEvent>();
			}

			if (objectType == typeof(PregnancyCheckEvent).Name)
			{
				return data.ToObject<PregnancyCheckEvent>();
			}

			throw new NotImplementedException(string.Format("Type {0} is not available for deserialization", objectType));
		}
	}
}
