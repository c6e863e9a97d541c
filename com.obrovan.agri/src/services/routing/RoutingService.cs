/*
 * Holds the routing service's data types and client proxy. Location is a plain data object that
 * LocationConverter serializes through its JsonConverter attribute. LocationManagerProxy sends
 * location RPCs and converts each JSON reply into Location objects or counts. LocationChangedEvent
 * carries an action and a location from the server, and LocationChangedEventArgs copies those two
 * into public fields for event handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using com.obrovan.agri.Rpc.Methods.Routing;
using com.obrovan.agri.Serializer.Services.Routing;

namespace com.obrovan.agri.services.routing
{
	/// <summary>
	/// Copies both values when constructed. Later changes to the event's properties do not reach
	/// these fields, though Location is still the same shared object.
	/// </summary>
	public class LocationChangedEventArgs : EventArgs
	{
		public LocationAction Action;
		public Location Location;

		public LocationChangedEventArgs(LocationChangedEvent evt)
		{
			Location = evt.Location;
			Action = evt.Action;
		}
	}

	/// <summary>
	/// All persisted fields are plain get/set properties. The converter attribute makes every
	/// Json.NET (de)serialization of a Location, including in lists, go through LocationConverter.
	/// </summary>
	[Serializable, JsonConverter(typeof(LocationConverter))]
	public class Location : AbstractServerDataObject
	{

		#region Constructors
		#endregion
		#region Properties

		public int Capacity
		{
			get { return m_capacity; }
			set { m_capacity = value; }
		}

		public int LocationID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public int Number
		{
			get { return m_number; }
			set { m_number = value; }
		}

		public int Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public int ParentLocationID
		{
			get { return m_parentLocationId; }
			set { m_parentLocationId = value; }
		}

		public bool IsGuarded
		{
			get { return m_isGuarded; }
			set { m_isGuarded = value; }
		}

		public LocationType LocationType
		{
			get { return m_locationType; }
			set { m_locationType = value; }
		}

		public string Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}
		#endregion
		#region Overrides

		/// <summary>
		/// Equal only if all nine fields match. Strings are compared by value, and instances of
		/// other types are never equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Location)
			{
				Location location = (Location)obj;

				if (m_name == location.Name && m_id == location.LocationID && m_number == location.Number && m_parentLocationId == location.ParentLocationID
					&& m_capacity == location.Capacity && m_color == location.Color && m_isGuarded == location.IsGuarded && m_locationType == location.LocationType && m_tag == location.Tag)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the location id to the base hash. With unchecked arithmetic, a large sum wraps
		/// around instead of throwing.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode() + m_id;
		}

		#endregion

		#region Members

		private string m_name;
		private int m_id;
		private int m_number;
		private int m_capacity;
		private int m_parentLocationId;
		private int m_color;
		private bool m_isGuarded;
		private LocationType m_locationType;
		private string m_tag;

		#endregion
	}

	/// <summary>
	/// Each method makes a blocking RPC through Connection.Invoke and converts the returned JSON
	/// token with ToObject.
	/// </summary>
	public sealed class LocationManagerProxy : BaseDWebServiceProxy
	{
		public LocationManagerProxy(DWebChannel channel) : base(channel) { }

		public int addLocation(Location location)
		{
			// The server returns the new location's id as an integer.
			return Connection.Invoke(new AddLocation(location)).ToObject<int>();
		}

		public void removeLocation(int locationId)
		{
			Connection.Invoke(new RemoveLocation(locationId));
		}

		public void modifyLocation(Location location)
		{
			Connection.Invoke(new ModifyLocation(location));
		}

		/// <summary>
		/// Each list element is read through LocationConverter because of the attribute on
		/// Location.
		/// </summary>
		public List<Location> getLocations()
		{
			return Connection.Invoke(new GetLocations()).ToObject<List<Location>>();
		}

		public List<Location> getLeafLocations()
		{
			return Connection.Invoke(new GetLeafLocations()).ToObject<List<Location>>();
		}

		public Location getLocation(int locationId)
		{
			return Connection.Invoke(new GetLocation(locationId)).ToObject<Location>();
		}

		public Location getLocationByNumber(int number)
		{
			return Connection.Invoke(new GetLocationByNumber(number)).ToObject<Location>();
		}

		/// <summary>
		/// The reply is converted to a non-generic Hashtable. The JSON shape determines its key and
		/// value types.
		/// </summary>
		public Hashtable getNumberOfAnimalsOnLocations()
		{
			return Connection.Invoke(new GetNumberOfAnimalsOnLocations()).ToObject<Hashtable>();
		}
	}

	/// <summary>
	/// The setters are internal, so code outside this assembly only reads these events, as filled
	/// in by the converter.
	/// </summary>
	[JsonConverter(typeof(LocationChangedEventConverter))]
	public class LocationChangedEvent : AbstractServerDataEvent
	{
		#region Constructors

		public LocationChangedEvent()
		{
		}
		#endregion
		#region Properties

		public LocationAction Action
		{
			get { return m_action; }

			internal set { m_action = value; }
		}

		public Location Location { get { return m_location; } internal set { m_location = value; } }
		#endregion
		#region Overrides

		/// <summary>
		/// Needs base equality and the same action, and then compares locations null-safely: two
		/// null locations count as equal, and one null does not.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o is LocationChangedEvent)
			{
				LocationChangedEvent evt = (LocationChangedEvent)o;

				if (base.Equals(evt) && m_action == evt.m_action)
					return m_location != null ? m_location.Equals(evt.m_location) : evt.m_location == null;
			}

			return false;
		}

		/// <summary>
		/// Only the base hash is used, so two equal events that differ only in location still hash
		/// the same.
		/// </summary>
		public override int GetHashCode() { return base.GetHashCode(); }
		#endregion
		#region Members

		private LocationAction m_action;
		private Location m_location;
		#endregion
	}
}
