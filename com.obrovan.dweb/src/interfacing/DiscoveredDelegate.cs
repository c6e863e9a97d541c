/*
 * Callback type that takes one bool named found and returns nothing.
 */
namespace com.obrovan.dweb.interfacing
{
    public delegate void DiscoveredDelegate(bool found);
}
