using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.dweb.Contracts.Serializer;

using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// CustomEventDefinitionConverter
	/// </summary>
	internal class CustomEventDefinitionConverter : BaseJsonConverter<CustomEventDefinition>
	{
		/// <summary>
		/// The identifier.
		/// </summary>
		private const string Id = "id";
		/// <summary>
		/// The description.
		/// </summary>
		private const string Description = "description";
		/// <summary>
		/// Check which version the Serialisation is on
		/// </summary>
		/// <returns>The version number</returns>
		protected override short Version()
		{
			return 1;
		}

		/// <summary>
		/// How should we write our object to json
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="value">Value.</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteJson(ref JObject o, ref CustomEventDefinition value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			o.Add(Description, value.Description);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override CustomEventDefinition ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return new CustomEventDefinition {
				Id = data[Id].ToObject<int?>(),
				Description = data[Description].ToObject<string>()
			};
		}
	}
}
