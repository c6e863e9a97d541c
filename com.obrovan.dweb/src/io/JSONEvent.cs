/*
 * Declares an empty marker interface with no members.
 */
namespace com.obrovan.dweb.io
{
    public interface JSONEvent
    {
    }
}
