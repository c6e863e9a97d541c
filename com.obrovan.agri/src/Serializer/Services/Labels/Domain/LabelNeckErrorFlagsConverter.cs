/*
 * Maps a LabelNeckErrorFlags to a flat JSON object and back, with the same layout as the leg error
 * flags; WriteJson and ReadJson share the key constants.
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.labels.domain;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Labels.Domain
{
	class LabelNeckErrorFlagsConverter : BaseJsonConverter<LabelNeckErrorFlags>
	{
		const string Id = "id";
		const string Responder = "responder";
		const string AnimalId = "animal_id";
		const string ErrorCode = "error_code";
		const string AverageX = "average_x";
		const string AverageY = "average_y";
		const string AverageZ = "average_z";
		const string Timestamp = "timestamp";

		protected override short Version()
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref LabelNeckErrorFlags value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			// Stored as the responder's string form, or JSON null when there is none; ReadJson
			// hands the string to the Responder constructor.
			o.Add(Responder, value.Responder?.ToString());
			o.Add(AnimalId, value.AnimalId);
			o.Add(ErrorCode, value.ErrorCode);
			o.Add(AverageX, value.AverageX);
			o.Add(AverageY, value.AverageY);
			o.Add(AverageZ, value.AverageZ);
			// Converted to UTC and then to a Unix epoch number; ReadJson converts the number back
			// and returns local time.
			o.Add(Timestamp, value.Timestamp.ToUniversalTime().ToUnixEpochTime());
		}

		protected override LabelNeckErrorFlags ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Each of the eight keys must exist, because a missing key returns null and calling
			// ToObject on it throws.
			return new LabelNeckErrorFlags
			{
				Id = data[Id].ToObject<int>(),
				Responder = new Responder(data[Responder].ToObject<string>()),
				AnimalId = data[AnimalId].ToObject<int>(),
				ErrorCode = data[ErrorCode].ToObject<int>(),
				AverageX = data[AverageX].ToObject<int>(),
				AverageY = data[AverageY].ToObject<int>(),
				AverageZ = data[AverageZ].ToObject<int>(),
				Timestamp = data[Timestamp].ToObject<long>().ConvertUnixEpochTimeToDateTime().ToLocalTime()
			};
		}
	}
}
