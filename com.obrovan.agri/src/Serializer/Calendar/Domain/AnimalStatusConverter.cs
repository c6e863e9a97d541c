using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.dweb.Contracts.Serializer;

using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
	/// Serializer for the AnimalStatus
	/// </summary>
	internal class AnimalStatusConverter : BaseJsonConverter<AnimalStatus>
	{
		/// The animal identifier.
		private const string AnimalId = "animal_id";
		/// The production state.
		private const string ProductionState = "production_state";
		/// The reproduction state.
		private const string ReproductionState = "reproduction_state";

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
		protected override void WriteJson(ref JObject o, ref AnimalStatus value, JsonSerializer serializer)
		{
			o.Add(AnimalId, value.AnimalId);
			o.Add(ProductionState, (int)value.ProductionState);
			o.Add(ReproductionState, (int)value.ReproductionState);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override AnimalStatus ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return new AnimalStatus {
				AnimalId = data[AnimalId].ToObject<int>(),
				ProductionState = data[ProductionState].ToObject<ProductionState>(),
				ReproductionState = data[ReproductionState].ToObject<ReproductionState>()
			};
		}
	}  
}
