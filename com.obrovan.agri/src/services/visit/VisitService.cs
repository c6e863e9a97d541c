using System;
using System.Collections.Generic;
using com.obrovan.agri.Rpc.Methods.Visit;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.visit
{
	public class VisitService : BaseDWebService<VisitServiceProxy>
	{
		public VisitService() : this(DWebChannel.GetChannel())
		{
		}

		public VisitService(DWebChannel channel) : base(new VisitServiceProxy(channel))
		{
		}

		public override void OnDWebEvent(AbstractServerDataEvent evt)
		{
		}
		
		protected override List<EventTemplate> GetServiceEvents()
		{
			return new List<EventTemplate>();
		}

        /// <summary>
        /// Server action to obtain visits (can be filtered using two optional dates)
        /// </summary>
        /// <param name="livestockId">Livestock ID</param>
        /// <param name="after">CAN BE NULL; filter value, earliest visit to return (if null, no limit is used)</param>
        /// <param name="before">CAN BE NULL; filter value, most recent visit to return (if null, no limit is used)</param>
        /// <returns>List of visits</returns>
        public List<Visit> GetVisits(int livestockId, DateTime? after, DateTime? before)
        {
            return ServiceProxy.getVisits(livestockId, after, before);
        }
    }
}
