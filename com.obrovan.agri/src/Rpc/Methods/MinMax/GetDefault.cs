/*
 * Asks a min/max RPC call for a default value, passing an object-type string and a property
 * string.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.MinMax;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.MinMax
{
    internal class GetDefault : BaseMinMaxRpcMethod
    {
        private readonly string _objectType;
        private readonly string _property;

        public GetDefault(string objectType, string property)
        {
            _objectType = objectType;
            _property = property;
        }

        protected override List<object> Arguments()
        {
            // Both strings go in unchecked and in this order; a null or empty string is sent as it
            // is.
            return new List<object> { _objectType, _property };
        }
    }
}
