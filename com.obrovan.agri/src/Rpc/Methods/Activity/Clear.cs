/*
 * An RPC call whose only argument is one integer activity type, which the proxy's clear method
 * builds from the TypeActivity cast to int.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    class Clear : BaseActivityRpcMethod
    {
        readonly int _type;

        public Clear(int type)
        {
            _type = type;
        }

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                _type
            };
        }
    }
}
