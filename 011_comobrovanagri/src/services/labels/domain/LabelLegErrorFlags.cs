using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Labels.Domain;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.labels.domain
{
	[JsonConverter(typeof(LabelLegErrorFlagsConverter))]
	public class LabelLegErrorFlags : AbstractServerDataObject
	{
		public int Id { get; set; }
		public Responder Responder { get; set; }
		public int AnimalId { get; set; }
		public int ErrorCode { get; set; }
		public int AverageX { get; set; }
		public int AverageY { get; set; }
		public int AverageZ { get; set; }
		public DateTime Timestamp { get; set; }
	}
}
