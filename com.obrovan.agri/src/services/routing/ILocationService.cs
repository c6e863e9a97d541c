/*
 * Declares location operations whose names and parameters match the routing RPC call classes,
 * together with a LocationChanged event. Implementers must also implement IDisposable.
 */
using System;
using System.Collections.Generic;

namespace com.obrovan.agri.services.routing
{
    public interface ILocationService : IDisposable
    {
        event LocationChangedEventHandler LocationChanged;

        /// <summary>
        /// Returns an int, while ModifyLocation and RemoveLocation return nothing.
        /// </summary>
        int AddLocation(Location location);

        void RemoveLocation(int LocationID);

        void ModifyLocation(Location location);

        List<Location> GetLocations();

        List<Location> GetLeafLocations();

        Location GetLocation(int LocationID);

        Location GetLocationByNumber(int LocationNumber);

        Dictionary<int, int> GetNumberOfAnimalsOnLocations();
    }
}
