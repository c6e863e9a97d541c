/*
 * Connects clients to the milk parlour identification service. Outgoing position updates are sent
 * as an RPC through MilkParlorIDServiceProxy. Incoming server events reach OnDWebEvent, which
 * wraps each one in an EventArgs subclass and raises the matching C# event. GetServiceEvents names
 * the three event types this service takes, and OnDWebEvent handles exactly those three.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.agri.common.position;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;
using com.obrovan.agri.identifier;
using com.obrovan.agri.common.events;

namespace com.obrovan.agri.milking
{
	/// <summary>
	/// Each args class holds its server event in a public field, with no copy.
	/// </summary>
	public class PositionClearedEventArgs : EventArgs
	{
		public PositionsClearedEvent eventCleared;
		public PositionClearedEventArgs(PositionsClearedEvent evt) { eventCleared = evt; }
	}

	public class PositionResponderEventArgs : EventArgs
	{
		public PositionResponderUpdateEvent eventUpdate;
		public PositionResponderEventArgs(PositionResponderUpdateEvent evt) { eventUpdate = evt; }
	}

	public class GateChangedEventArgs : EventArgs
	{
		public GateStatusChangeEvent eventGateChanged;
		public GateChangedEventArgs(GateStatusChangeEvent evt) { eventGateChanged = evt; }
	}

	/// <summary>
	/// Subscribers attach to the three events below. They are raised from OnDWebEvent on whatever
	/// thread delivers server events.
	/// </summary>
	public class MilkparlorIDService : BaseDWebService<MilkParlorIDServiceProxy>
	{
		public delegate void PositionResponderUpdateEventHandler(object sender, PositionResponderEventArgs pe);
		public delegate void PositionsClearedEventHandler(object sender, PositionClearedEventArgs pe);
		public delegate void GateChangedEventHandler(object sender, GateChangedEventArgs pe);

		public event PositionResponderUpdateEventHandler PositionResponderChanged;
		public event PositionsClearedEventHandler PositionsCleared;
		public event GateChangedEventHandler GateChanged;

		public enum MilkparlorTypes { Walkby = 0, WalkbyPlus = 1, Rotor = 2 };

		/// <summary>
		/// Uses the channel from DWebChannel.GetChannel(). The other constructor lets a caller
		/// supply a specific channel.
		/// </summary>
		public MilkparlorIDService() : this(DWebChannel.GetChannel())
		{
		}

		public MilkparlorIDService(DWebChannel channel) : base(new MilkParlorIDServiceProxy(channel))
		{
		}

		/// <summary>
		/// Each template is built from an empty instance of one event type, so this list defines
		/// which server events this service handles.
		/// </summary>
		protected override List<EventTemplate> GetServiceEvents()
		{
			return new List<EventTemplate>() { 
				new EventTemplate(new PositionResponderUpdateEvent()),
				new EventTemplate(new PositionsClearedEvent()),
				new EventTemplate(new GateStatusChangeEvent())
			};
		}

		/// <summary>
		/// Forwards directly to the proxy, which performs a synchronous RPC.
		/// </summary>
		public void UpdatePosition(int position, Responder responder)
		{
			ServiceProxy.updatePosition(position, responder);
		}

		/// <summary>
		/// The three checks are separate ifs, not else-if. The event types are distinct, so only
		/// one branch runs for each event. Each handler is checked for null because raising an
		/// event with no subscribers would throw.
		/// </summary>
		public override void OnDWebEvent(AbstractServerDataEvent evt)
		{
			if (evt is PositionResponderUpdateEvent)
			{
				PositionResponderEventArgs pe = new PositionResponderEventArgs(evt as PositionResponderUpdateEvent);
				if (PositionResponderChanged != null)
					PositionResponderChanged(this, pe);
			}

			if (evt is PositionsClearedEvent)
			{
				PositionClearedEventArgs pe = new PositionClearedEventArgs(evt as PositionsClearedEvent);
				if (PositionsCleared != null)
					PositionsCleared(this, pe);
			}

			if (evt is GateStatusChangeEvent)
			{
				GateChangedEventArgs pe = new GateChangedEventArgs(evt as GateStatusChangeEvent);
				if (GateChanged != null)
					GateChanged(this, pe);
			}
		}
	}

	public sealed class MilkParlorIDServiceProxy : BaseDWebServiceProxy
	{
		public MilkParlorIDServiceProxy(DWebChannel channel) : base(channel) { }

		public void updatePosition(int position, Responder responder)
		{
			// Sends the milking UpdatePosition RPC and ignores any returned value.
			Connection.Invoke(new Rpc.Methods.Milking.UpdatePosition(position, responder));
		}
	}
}
