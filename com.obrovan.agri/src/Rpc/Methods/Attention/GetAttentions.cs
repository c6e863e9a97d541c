/*
 * RPC method that asks the attention module for the attentions matching a livestock id, an
 * attention type, a state and an optional reference time.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.attention;

namespace com.obrovan.agri.Rpc.Methods.Attention
{
    using Contracts.Rpc.Methods.Attention;

    internal class GetAttentions : BaseAttentionRpcMethod
    {
        private readonly int _liveStockId;
        private readonly AttentionTypes _attentionType;
        private readonly AttentionState _attentionState;
        private readonly DateTime? _reference;

        public GetAttentions(int liveStockId, AttentionTypes attentionType, AttentionState attentionState, DateTime? reference)
        {
            _liveStockId = liveStockId;
            _attentionType = attentionType;
            _attentionState = attentionState;
            _reference = reference;
        }

        protected override List<object> Arguments()
        {
            // Both enums go into the list as their int values, and a null reference stays in the
            // list as null, so the list always holds four items.
            return new List<object> {_liveStockId, (int)_attentionType, (int)_attentionState, _reference};
        }
    }
}
