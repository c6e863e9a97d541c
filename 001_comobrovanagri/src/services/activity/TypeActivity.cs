namespace com.obrovan.agri.services.activity
{
    public enum TypeActivity
    {
        HEATDETECTOR = 4,

        LACTIVATOR = 5
    }
}
