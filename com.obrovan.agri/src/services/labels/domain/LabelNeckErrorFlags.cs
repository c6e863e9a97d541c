/*
 * The neck-label variant of LabelErrorFlags, adding only its own JSON converter.
 */
using com.obrovan.agri.Serializer.Services.Labels.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.labels.domain
{
	[JsonConverter(typeof(LabelNeckErrorFlagsConverter))]
	public class LabelNeckErrorFlags : LabelErrorFlags
	{
	}
}
