/*
 * Maps a LabelStatistics to a flat JSON object and back, with the responder as its string form and
 * the timestamp as a JSON date. WriteJson and ReadJson share the key constants, so a key changes
 * in both directions at once.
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
	class LabelStatisticsConverter : BaseJsonConverter<LabelStatistics>
	{
		const string Id = "id";
		const string Responder = "responder";
		const string Timestamp = "timestamp";
		const string Temperature = "temperature";
		const string LabelRssi = "label_rssi";
		const string NrOfRssiTransmissions = "nr_of_rssi_transmissions";
		const string NrOfRssiSamples = "nr_of_rssi_samples";
		const string VccAfter = "vcc_after";
		const string VccBefore = "vcc_before";
		const string AvgX = "avg_x";
		const string AvgY = "avg_y";
		const string AvgZ = "avg_z";
		const string ResetCount = "reset_count";
		const string PeakX = "peak_x";
		const string PeakY = "peak_y";
		const string PeakZ = "peak_z";

		protected override short Version()
		{
			return 2;
		}

		protected override void WriteJson(ref JObject o, ref LabelStatistics value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			// A null responder is written as JSON null; ReadJson passes the stored string to the
			// Responder constructor.
			o.Add(Responder, value.Responder?.ToString());
			// GetValueOrDefault turns a null timestamp into DateTime.MinValue before the UTC
			// conversion, so the key always holds a date and ReadJson gets a date rather than null
			// for it.
			o.Add(Timestamp, value.Timestamp.GetValueOrDefault().ToUniversalTime());
			o.Add(Temperature, value.Temperature);
			o.Add(LabelRssi, value.LabelRssi);
			o.Add(NrOfRssiTransmissions, value.NrOfRssiTransmissions);
			o.Add(NrOfRssiSamples, value.NrOfRssiSamples);
			o.Add(VccAfter, value.VccAfter);
			o.Add(VccBefore, value.VccBefore);
			o.Add(AvgX, value.AvgX);
			o.Add(AvgY, value.AvgY);
			o.Add(AvgZ, value.AvgZ);
			o.Add(ResetCount, value.ResetCount);
			o.Add(PeakX, value.PeakX);
			o.Add(PeakY, value.PeakY);
			o.Add(PeakZ, value.PeakZ);
		}

		protected override LabelStatistics ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Every key must be present: a missing key yields null and ToObject on it throws. The
			// narrow targets (byte for temperature, short for the RSSI, averages, peaks and reset
			// count) need the stored numbers to fit those ranges, for example -32768 to 32767 for
			// short.
			return new LabelStatistics
			{
				Id = data[Id].ToObject<int>(),
				Responder = new Responder(data[Responder].ToObject<string>()),
				Timestamp = data[Timestamp].ToObject<DateTime?>()?.ToLocalTime(),
				Temperature = data[Temperature].ToObject<byte>(),
				LabelRssi = data[LabelRssi].ToObject<short>(),
				NrOfRssiTransmissions = data[NrOfRssiTransmissions].ToObject<int>(),
				NrOfRssiSamples = data[NrOfRssiSamples].ToObject<int>(),
				VccAfter = data[VccAfter].ToObject<int>(),
				VccBefore = data[VccBefore].ToObject<int>(),
				AvgX = data[AvgX].ToObject<short>(),
				AvgY = data[AvgY].ToObject<short>(),
				AvgZ = data[AvgZ].ToObject<short>(),
				ResetCount = data[ResetCount].ToObject<short>(),
				PeakX = data[PeakX].ToObject<short>(),
				PeakY = data[PeakY].ToObject<short>(),
				PeakZ = data[PeakZ].ToObject<short>()
			};
		}
	}
}
