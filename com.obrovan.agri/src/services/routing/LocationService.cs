/*
 * Forwards add, modify, remove, lookup and animal-count requests for farm locations to a server
 * proxy on a channel, logging each change and each list request. Before a location is sent to a
 * server whose channel version is below 549, its FARM or ANIMAL_HOUSING type is rewritten to
 * OTHER. Location-change events pushed by the server are registered in GetServiceEvents and passed
 * on to LocationChanged subscribers by OnDWebEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;

namespace com.obrovan.agri.services.routing {
	public class LocationService : BaseDWebService<LocationManagerProxy>, ILocationService {


		#region ILocationService Members

		public event LocationChangedEventHandler LocationChanged;

		/// <summary>
		/// Uses the channel returned by DWebChannel.GetChannel().
		/// </summary>
		public LocationService() : this(DWebChannel.GetChannel())
		{
		}

		public LocationService(DWebChannel channel): base(new LocationManagerProxy(channel))
		{

		}

		protected override List<EventTemplate> GetServiceEvents()
		{
			// Registering this template is what lets OnDWebEvent cast every incoming event to
			// LocationChangedEvent.
			return new List<EventTemplate>{new EventTemplate(new LocationChangedEvent())};
		}


		public int AddLocation(Location location) {
			CLogger.Info(this.GetType(),"Location: " + location);
			return ServiceProxy.addLocation(FixBackwardsCompatabilty(location));
		}

		public void RemoveLocation(int LocationID) {
			CLogger.Info(this.GetType(),"Location: " + LocationID);
			ServiceProxy.removeLocation(LocationID);
		}

		public void ModifyLocation(Location location) {
			CLogger.Info(this.GetType(),"Location: " + location);
			ServiceProxy.modifyLocation(FixBackwardsCompatabilty(location));
		}

		/// <summary>
		/// Changes the caller's object in place, so after the call the caller's location also reads
		/// OTHER. For example, on version 548 a FARM location is sent and kept as OTHER, while on
		/// version 549 it is sent unchanged.
		/// </summary>
		private Location FixBackwardsCompatabilty(Location location) {
			if (Channel.Version >= 549) {
				return location;
			}
			if (location.LocationType == LocationType.FARM) {
				location.LocationType = LocationType.OTHER;
			}
			if (location.LocationType == LocationType.ANIMAL_HOUSING) {
				location.LocationType = LocationType.OTHER;
			}
			return location;
		}

		public List<Location> GetLocations() {
			CLogger.Info(this.GetType(),"get locations");
			return ServiceProxy.getLocations();
		}

		public List<Location> GetLeafLocations() {
			CLogger.Info(this.GetType(),"getleaflocations");
			return ServiceProxy.getLeafLocations();
		}

		public Location GetLocation(int LocationID) {
			return ServiceProxy.getLocation(LocationID);
		}

		public Location GetLocationByNumber(int LocationNumber)
		{
			return ServiceProxy.getLocationByNumber(LocationNumber);
		}

		public Dictionary<int, int> GetNumberOfAnimalsOnLocations() {
			var hash = ServiceProxy.getNumberOfAnimalsOnLocations();
			Dictionary<int, int> d = new Dictionary<int, int>();
			// Copies the non-generic entries into a typed dictionary: JSON keys arrive as strings and numbers as longs.
			foreach(DictionaryEntry e in hash) {
				d[Convert.ToInt32(e.Key)] = Convert.ToInt32(e.Value);
			}
			return d;
		}


		#endregion


		public override void OnDWebEvent(AbstractServerDataEvent evt) {
			var args = new LocationChangedEventArgs((LocationChangedEvent)evt);
			// With no subscribers the event is dropped.
			if(LocationChanged != null) LocationChanged(this, args);
		}
	}
}
