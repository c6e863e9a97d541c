namespace com.obrovan.agri.services.routing
{
    /// <summary>
    /// Describes the change actions that can be performed on locations
    /// </summary>
    public enum LocationAction
    {
        NONE, // No action performed
        ADD, // A new location has been added (ADD)
        MODIFY, // A location has been modified (UPDATE)
        REMOVE // A location has been removed (DELETE)
    }
}
