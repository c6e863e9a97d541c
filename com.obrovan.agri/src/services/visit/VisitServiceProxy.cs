using System;
using System.Collections.Generic;
using com.obrovan.agri.Rpc.Methods.Visit;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.visit
{
    /// <summary>
    /// Visit Service Proxy Implementation
    /// </summary>
    public sealed class VisitServiceProxy : BaseDWebServiceProxy
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel"></param>
        public VisitServiceProxy(DWebChannel channel) : base(channel)
        {
        }
        
        /// <summary>
        /// RPC wrapper for server side action
        /// </summary>
        /// <returns>List of visits</returns>
        public List<Visit> getVisits(int livestockId, DateTime? after, DateTime? before)
        {
            return Connection.Invoke(new GetVisits(livestockId, after, before)).ToObject<List<Visit>>();
        }
    }
}
