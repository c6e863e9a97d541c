/*
 * RPC method that sends a whole AttentionImpl to the attention module as its only argument, so
 * every field travels together.
 */
using System.Collections.Generic;
using com.obrovan.agri.services.attention;

namespace com.obrovan.agri.Rpc.Methods.Attention
{
    using Contracts.Rpc.Methods.Attention;

    internal class ModifyAttention : BaseAttentionRpcMethod
    {
        private readonly AttentionImpl _attention;

        public ModifyAttention( AttentionImpl attention)
        {
            _attention = attention;
        }

        protected override List<object> Arguments()
        {
            return new List<object> {_attention};
        }
    }
}
