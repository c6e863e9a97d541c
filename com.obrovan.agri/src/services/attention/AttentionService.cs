/*
 * Client-side attention service that passes queries and updates through an AttentionServiceProxy
 * built on a DWebChannel. It registers no server events and does nothing with any it receives.
 * setSeen is a read, change, write sequence made of two separate proxy calls.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.attention
{

    public class AttentionService : BaseDWebService<AttentionServiceProxy>, IAttentionService
    {

        /// <summary>
        /// Uses the channel returned by DWebChannel.GetChannel().
        /// </summary>
        public AttentionService() : this(DWebChannel.GetChannel())
        {
        }

        public AttentionService(DWebChannel channel) : base(new AttentionServiceProxy(channel))
        {
        }

        /// <summary>
        /// Incoming server events are ignored.
        /// </summary>
        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        /// <summary>
        /// An empty list means the service subscribes to no events.
        /// </summary>
        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        [Obsolete("This method is obsolete, please use GetAttentions(int, AttentionTypes, AttentionState, DateTime?). This method calls the other method with (" + nameof(LivestockSpecialId) + ".DEFAULTID, (" + nameof(AttentionTypes) + ")type, " + nameof(AttentionState) + "." + nameof(AttentionState.NOT_CHECKED) + " if notChecked, else " + nameof(AttentionState) + "." + nameof(AttentionState.CHECKED) + ", null)")]
        public List<AttentionImpl> GetAttentions(int type, bool notChecked)
        {
            // notChecked true maps to NOT_CHECKED and false to CHECKED, so this overload cannot
            // request every state. The livestock id is fixed to DEFAULTID, and the reference is
            // null.
            return GetAttentions((int)LivestockSpecialId.DEFAULTID, (AttentionTypes)type, notChecked ? AttentionState.NOT_CHECKED : AttentionState.CHECKED, null);
        }

        public List<AttentionImpl> GetAttentions(int livestockID, AttentionTypes attentionType, AttentionState attentionState, DateTime? reference)
        {
            return ServiceProxy.GetAttentions(livestockID, attentionType, attentionState, reference);
        }

        /// <summary>
        /// Get the attention with the specified ID and set it to checked.
        /// </summary>
        /// <param name="attentionID">the id of the attention</param>
        public void setSeen(int attentionID)
        {
            // The fetch and the later ModifyAttention are separate calls, and nothing here holds
            // the record between them.
            AttentionImpl attention = ServiceProxy.GetAttention(attentionID);
            // If no attention comes back, nothing is sent.
            if (attention != null)
            {
                attention.Checked = true;
                ServiceProxy.ModifyAttention(attention);
            }
        }
    }
}
