using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Visit;
using Newtonsoft.Json;
using BaseRpcMethod = com.obrovan.dweb.Contracts.Rpc.Methods.BaseRpcMethod;

namespace com.obrovan.agri.Rpc.Methods.Visit
{
    internal class GetVisits : BaseVisitRpcMethod
    {
        private readonly int _livestockId;
        private readonly DateTime? _after;
        private readonly DateTime? _before;

        /// <summary>
        /// GetVisits class constructor
        /// </summary>
        /// <param name="livestockId">Livestock ID</param>
        /// <param name="after">CAN BE NULL; filter value, earliest visit to return (if null, no limit is used)</param>
        /// <param name="before">CAN BE NULL; filter value, most recent visit to return (if null, no limit is used)</param>
        public GetVisits(int livestockId, DateTime? after, DateTime? before)
        {
            _livestockId = livestockId;
            _after = after;
            _before = before;
        }

        /// <summary>
        /// Describes the arguments for this RPC method
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> { _livestockId, _after, _before };
        }
    }
}
