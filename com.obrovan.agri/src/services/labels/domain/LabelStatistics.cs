/*
 * Diagnostic readings one label tag reports. Temperature is a byte; LabelRssi and the averages and
 * peaks per axis are shorts, as is ResetCount; VccBefore and VccAfter are ints. Timestamp is
 * nullable here, unlike in LabelReceivedStatistics, and LabelStatisticsConverter handles JSON.
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Labels.Domain;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.labels.domain
{
	[JsonConverter(typeof(LabelStatisticsConverter))]
	public class LabelStatistics : AbstractServerDataObject
	{
		public int Id { get; set; }
		public Responder Responder { get; set; }
		public DateTime? Timestamp { get; set; }
		public byte Temperature { get; set; }
		public short LabelRssi { get; set; }
		public int NrOfRssiTransmissions { get; set; }
		public int NrOfRssiSamples { get; set; }
		public int VccAfter { get; set; }
		public int VccBefore { get; set; }
		public short AvgX { get; set; }
		public short AvgY { get; set; }
		public short AvgZ { get; set; }
		public short ResetCount { get; set; }
		public short PeakX { get; set; }
		public short PeakY { get; set; }
		public short PeakZ { get; set; }
	}
}
