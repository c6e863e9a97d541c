/*
 * Reception figures for one label tag over a period. PeriodIndex and the last, minimum, maximum
 * and average strength are bytes, so each lies in 0..255. The read, triggered and missed message
 * counts and the missed quarters are int counters. Values are stored as given with no checks, and
 * JSON goes through LabelReceivedStatisticsConverter.
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Labels.Domain;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.labels.domain
{
	[JsonConverter(typeof(LabelReceivedStatisticsConverter))]
	public class LabelReceivedStatistics : AbstractServerDataObject
	{
		public int Id { get; set; }
		public Responder Responder { get; set; }
		public DateTime Timestamp { get; set; }
		public int AnimalId { get; set; }
		public byte PeriodIndex { get; set; }
		public byte LastStrength { get; set; }
		public byte MinStrength { get; set; }
		public byte MaxStrength { get; set; }
		public byte AveStrength { get; set; }
		public int NoOfReadMessages { get; set; }
		public int NoOfReadTrigMessages { get; set; }
		public int NoOfMissedMessages { get; set; }
		public int NoOfMissedOORMessages { get; set; }
		public int NoOfMissedQuarters { get; set; }
		public int LastMessageCounter { get; set; }
	}
}
