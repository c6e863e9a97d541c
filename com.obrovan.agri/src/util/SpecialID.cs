/*
 * Holds a single marker value, UNDEFINED, which is set to -1.
 */
namespace com.obrovan.agri.util
{
    public enum SpecialID
    {
        UNDEFINED = -1,
    }
}
