/*
 * Maps a LabelReceivedStatistics to a flat JSON object and back. Unlike the other label converters
 * here, the responder is stored as a nested object built by JObject.FromObject and read back with
 * ToObject<Responder>, not as a string. The timestamp is written as a Unix epoch number of its UTC
 * value and read back in local time.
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
	class LabelReceivedStatisticsConverter : BaseJsonConverter<LabelReceivedStatistics>
	{
		const string Id = "id";
		const string Responder = "responder";
		const string Timestamp = "timestamp";
		const string AnimalId = "animal_id";
		const string LastStrength = "last_strength";
		const string MinStrength = "min_strength";
		const string MaxStrength = "max_strength";
		const string AvgStrength = "avg_strength";
		/// <summary>
		/// Several keys differ from the properties they carry: "index" holds PeriodIndex,
		/// "avg_strength" holds AveStrength and "msg_write" holds NoOfReadTrigMessages.
		/// </summary>
		const string PeriodIndex = "index";
		const string NoMissed = "no_messages_missed";
		const string NoReadMsg = "msg_read";
		const string NoWriteMsg = "msg_write";
		const string NoMissedOor = "no_missed_oor";
		const string NoMissedQuarters = "no_missed_quarters";
		const string NoMsgCounter = "msg_counter";

		protected override short Version()
		{
			return 1;
		}

		/// <summary>
		/// Keys are added in a different order from the constants; that does not matter, because
		/// ReadJson looks up each key by name.
		/// </summary>
		protected override void WriteJson(ref JObject o, ref LabelReceivedStatistics value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			// A null responder is written as JSON null instead of an empty object.
			o.Add(Responder, value.Responder == null ? null : JObject.FromObject(value.Responder));
			o.Add(Timestamp, value.Timestamp.ToUniversalTime().ToUnixEpochTime());
			o.Add(AnimalId, value.AnimalId);
			o.Add(PeriodIndex, value.PeriodIndex);
			o.Add(LastStrength, value.LastStrength);
			o.Add(MinStrength, value.MinStrength);
			o.Add(MaxStrength, value.MaxStrength);
			o.Add(AvgStrength, value.AveStrength);
			o.Add(NoReadMsg, value.NoOfReadMessages);
			o.Add(NoWriteMsg, value.NoOfReadTrigMessages);
			o.Add(NoMissed, value.NoOfMissedMessages);
			o.Add(NoMissedOor, value.NoOfMissedOORMessages);
			o.Add(NoMissedQuarters, value.NoOfMissedQuarters);
			o.Add(NoMsgCounter, value.LastMessageCounter);
		}

		protected override LabelReceivedStatistics ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Each key must be present, since a missing key yields null and ToObject on it throws.
			// The index and the four strengths are read as byte, so their stored numbers must lie
			// between 0 and 255 to convert.
			return new LabelReceivedStatistics
			{
				Id = data[Id].ToObject<int>(),
				Responder = data[Responder].ToObject<Responder>(),
				Timestamp = data[Timestamp].ToObject<long>().ConvertUnixEpochTimeToDateTime().ToLocalTime(),
				AnimalId = data[AnimalId].ToObject<int>(),
				PeriodIndex = data[PeriodIndex].ToObject<byte>(),
				LastStrength = data[LastStrength].ToObject<byte>(),
				MinStrength = data[MinStrength].ToObject<byte>(),
				MaxStrength = data[MaxStrength].ToObject<byte>(),
				AveStrength = data[AvgStrength].ToObject<byte>(),
				NoOfReadMessages = data[NoReadMsg].ToObject<int>(),
				NoOfReadTrigMessages = data[NoWriteMsg].ToObject<int>(),
				NoOfMissedMessages = data[NoMissed].ToObject<int>(),
				NoOfMissedOORMessages = data[NoMissedOor].ToObject<int>(),
				NoOfMissedQuarters = data[NoMissedQuarters].ToObject<int>(),
				LastMessageCounter = data[NoMsgCounter].ToObject<int>()
			};
		}
	}
}
