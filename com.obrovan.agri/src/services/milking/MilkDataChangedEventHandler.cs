/*
 * Delegate signature for MilkDataChanged subscribers: sender plus MilkDataChangedEventArgs.
 */
namespace com.obrovan.agri.services.milking
{
    public delegate void MilkDataChangedEventHandler(object sender, MilkDataChangedEventArgs pe);
}
