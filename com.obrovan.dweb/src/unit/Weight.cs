/*
 * Weight units numbered from 1, so default(Weight), which is 0, matches none.
 */
namespace com.obrovan.dweb.unit
{
    public enum Weight
    {
        KG = 1,
        GRAM,
        POUND,
        OUNCE
    }
}
