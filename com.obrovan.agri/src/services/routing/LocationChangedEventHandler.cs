using com.obrovan.agri.services.routing;

namespace com.obrovan.agri.services.routing
{
    /// <summary>
    /// Event handler for location changes
    /// </summary>
    /// <param name="pe">LocationChangedEventArgs</param>
    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs pe);
}
