/*
 * Maps a LabelData to a flat JSON object and back, one key per property under the names in the
 * constants below. WriteJson fills the object passed in and ReadJson builds a new LabelData from
 * the same keys, so the two must change together.
 */
using System;
using com.obrovan.agri.services.labels.domain;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Labels.Domain
{
	class LabelDataConverter : BaseJsonConverter<LabelData>
	{
		const string Id = "id";
		const string AnimalId = "animal_id";
		const string DataType = "data_type";
		const string Timestamp = "timestamp";
		const string QuarterIndex = "quarter_index";
		const string QuarterData = "quarter_data";
		const string NumberOfUnsentQuarters = "number_of_unsent_quarters";
		const string SignalStrength = "signal_strength";

		protected override short Version()
		{
			return 3;
		}

		protected override void WriteJson(ref JObject o, ref LabelData value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			o.Add(AnimalId, value.AnimalId);
			// Stored as the enum's integer value; ReadJson turns the number back into
			// LabelDataType.
			o.Add(DataType, (int)value.DataType);
			o.Add(Timestamp, value.Timestamp?.ToUniversalTime());
			o.Add(QuarterIndex, value.QuarterIndex);
			o.Add(QuarterData, JArray.FromObject(value.QuarterData));
			o.Add(NumberOfUnsentQuarters, value.NumberOfUnsentQuarters);
			o.Add(SignalStrength, value.SignalStrength);
		}

		protected override LabelData ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Each key must be present, because a missing key yields null and ToObject on it
			// throws. A timestamp written in UTC comes back in local time, and a null timestamp
			// stays null both ways.
			return new LabelData
			{
				Id = data[Id].ToObject<int>(),
				AnimalId = data[AnimalId].ToObject<int>(),
				DataType = data[DataType].ToObject<LabelDataType>(),
				Timestamp = data[Timestamp].ToObject<DateTime?>()?.ToLocalTime(),
				QuarterIndex = data[QuarterIndex].ToObject<int>(),
				QuarterData = data[QuarterData].ToObject<System.Collections.Generic.List<int>>().ToArray(),
				NumberOfUnsentQuarters = data[NumberOfUnsentQuarters].ToObject<int>(),
				SignalStrength = data[SignalStrength].ToObject<int>()
			};
		}
	}
}
