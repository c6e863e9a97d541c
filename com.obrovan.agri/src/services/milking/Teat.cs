/*
 * Four teat positions whose order 0–3 sets the converters' key suffixes.
 */
namespace com.obrovan.agri.services.milking
{
    public enum Teat
    {
        TEAT_RF,
        TEAT_RB,
        TEAT_LB,
        TEAT_LF
    }
}
