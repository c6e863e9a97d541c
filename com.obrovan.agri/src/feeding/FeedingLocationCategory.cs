/*
 * Four feeding location categories; their implicit values 0 to 3 follow declaration order.
 */
namespace com.obrovan.agri.feeding
{
    public enum FeedingLocationCategory
    {
        INSEMINATION, OTHER, MILK_PARLOUR, FARROWING
    };
}
