/*
 * RPC method that asks the attention module for a single attention by its id.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.Attention
{
    using Contracts.Rpc.Methods.Attention;

    internal class GetAttention : BaseAttentionRpcMethod
    {
        private readonly int _attentionId;

        public GetAttention(int attentionId)
        {
            _attentionId = attentionId;
        }

        /// <summary>
        /// The id is the only argument in the list.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_attentionId};
        }
    }
}
