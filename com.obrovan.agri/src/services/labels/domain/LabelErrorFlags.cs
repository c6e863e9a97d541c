using System;
using com.obrovan.agri.identifier;
using com.obrovan.dweb.io;

namespace com.obrovan.agri.services.labels.domain
{
	/// <summary>The error state a leg or neck label reports, with its average acceleration.</summary>
	public abstract class LabelErrorFlags : AbstractServerDataObject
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
