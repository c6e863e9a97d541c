/*
 * Sends one GetLabelData request for an animal and data type over the channel's connection and
 * converts the reply to LabelData. LabelService forwards its calls here.
 */
using com.obrovan.agri.Rpc.Methods.LabelData;
using com.obrovan.agri.services.labels.domain;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.labels.service
{
	public class LabelServiceProxy : BaseDWebServiceProxy
	{
		public LabelServiceProxy(DWebChannel channel) : base(channel)
		{
		}

		public LabelData GetLabelData(int animalId, LabelDataType type)
		{
			return Connection.Invoke(new GetLabelData(animalId, type)).ToObject<LabelData>();
		}
	}
}
