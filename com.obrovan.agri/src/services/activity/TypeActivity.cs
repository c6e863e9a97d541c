namespace com.obrovan.agri.services.activity
{
    /// <summary>
    /// Activity type codes with explicit numbers, where ALL is 0.
    /// </summary>
    public enum TypeActivity
    {
        ALL = 0,

        HEATDETECTOR = 4,

        LACTIVATOR = 5
    }
}
