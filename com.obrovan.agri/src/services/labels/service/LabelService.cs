using System.Collections.Generic;
using com.obrovan.agri.services.labels.domain;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.labels.service
{
	public class LabelService : BaseDWebService<LabelServiceProxy>
	{
		public LabelService(DWebChannel channel) : base(new LabelServiceProxy(channel))
		{
		}

		protected override List<EventTemplate> GetServiceEvents()
		{
			return new List<EventTemplate>();
		}

		public override void OnDWebEvent(AbstractServerDataEvent evt)
		{
		}

		/// <summary>The label readings of the given kind of an animal, as the unit last received them.</summary>
		public LabelData GetLabelData(int animalId, LabelDataType type)
		{
			return ServiceProxy.GetLabelData(animalId, type);
		}
	}
}
