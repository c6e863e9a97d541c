using System;
using com.obrovan.agri.Serializer.Services.Labels.Domain;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.labels.domain
{
	/// <summary>A day of label readings of one kind, one value per quarter of an hour.</summary>
	[JsonConverter(typeof(LabelDataConverter))]
	public class LabelData : AbstractServerDataObject
	{
		public int Id { get; set; }
		public int AnimalId { get; set; }
		public LabelDataType DataType { get; set; }
		public DateTime? Timestamp { get; set; }
		public int QuarterIndex { get; set; }
		public int[] QuarterData { get; set; }
		public int NumberOfUnsentQuarters { get; set; }
		public int SignalStrength { get; set; }
	}
}
