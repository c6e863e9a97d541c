/*
 * Requests one page of unknown animals by sending position, page size and sort as three ints in
 * that order; unlike the group variant it carries no group id or last-modified time.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetUnknownAnimalsByOffsetAndLimit : BaseLivestockRpcMethod
    {
        readonly int _pos;
        readonly int _pagesize;
        readonly int _sort;
        public GetUnknownAnimalsByOffsetAndLimit(int pos, int pagesize, int sort)
        {
            _pos = pos;
            _pagesize = pagesize;
            _sort = sort;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _pos, _pagesize, _sort };
        }
    }
}
