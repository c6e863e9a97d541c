/*
 * Proxy that wraps each attention request in its RPC method object, invokes it on the connection
 * and converts the result with ToObject into AttentionImpl objects.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Rpc.Methods.Attention;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;


namespace com.obrovan.agri.services.attention
{

    public sealed class AttentionServiceProxy : BaseDWebServiceProxy
    {
        public AttentionServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        public List<AttentionImpl> GetAttentions(int livestockId, AttentionTypes attentionType, AttentionState attentionState, DateTime? reference)
        {
            // The result is read as a list, so each element goes through the AttentionImpl JSON
            // mapping.
            return Connection.Invoke(new GetAttentions(livestockId, attentionType, attentionState, reference)).ToObject<List<AttentionImpl>>();
        }

        public AttentionImpl GetAttention(int attentionID)
        {
            return Connection.Invoke(new GetAttention(attentionID)).ToObject<AttentionImpl>();
        }

        public void ModifyAttention(AttentionImpl attention)
        {
            // The call's result is discarded, and the caller gets no confirmation value.
            Connection.Invoke(new ModifyAttention(attention));
        }
    }

}
