/*
 * Names the kinds of location, from pens and sections to separation and sorting options. No values
 * are given explicitly, so the members run from OTHER = 0 to PPT = 18 in declaration order.
 */
namespace com.obrovan.agri.services.routing
{
    /// <summary>
    /// Location types
    /// </summary>
    public enum LocationType
    {
        /// <summary>
        /// Adding a member in the middle shifts the number of every later member, which changes any
        /// integer value stored or exchanged for them.
        /// </summary>
        OTHER,
        PRE_TRAINING,
        TRAINING,
        INSEMINATION_PEN,
        FARROWING_PEN,
        LYING,
        CORRIDOR,
        SEPARATION_OPTION_1,
        SEPARATION_OPTION_2,
        SEPARATION_OPTION_3,
        MILK_PARLOUR,
        INSEMINATION_SECTION,
        FARROWING_SECTION,
        GESTATION_SECTION,
        SORTING,
        NO_FEEDING,
        FARM,
        ANIMAL_HOUSING,
        PPT
    }
}
