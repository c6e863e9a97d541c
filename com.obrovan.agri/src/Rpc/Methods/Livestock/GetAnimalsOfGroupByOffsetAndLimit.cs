/*
 * Requests one page of a group's animals, sending group id, position, page size, sort and a
 * last-modified time as five positional arguments.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetAnimalsOfGroupByOffsetAndLimit : BaseLivestockRpcMethod
    {
        readonly int _groupId;
        readonly int _pos;
        readonly int _pagesize;
        readonly int _sort;
        readonly DateTime _lastModified;
        public GetAnimalsOfGroupByOffsetAndLimit(int groupId, int pos, int pagesize, int sort, DateTime lastModified)
        {
            _groupId = groupId;
            _pos = pos;
            _pagesize = pagesize;
            _sort = sort;
            _lastModified = lastModified;
        }
        /// <summary>
        /// List order matches the constructor parameter order; lastModified is a non-nullable
        /// DateTime here, so a null time cannot be sent.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> { _groupId, _pos, _pagesize, _sort, _lastModified };
        }
    }
}
