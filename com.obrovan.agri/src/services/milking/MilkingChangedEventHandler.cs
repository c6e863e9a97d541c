/*
 * Delegate signature for MilkingChanged subscribers: sender plus MilkingChangedEventArgs.
 */
namespace com.obrovan.agri.services.milking
{
    public delegate void MilkingChangedEventHandler(object sender, MilkingChangedEventArgs pe);
}
