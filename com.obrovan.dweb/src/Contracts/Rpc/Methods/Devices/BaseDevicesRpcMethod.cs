/*
 * Puts every subclass's calls in the devices module.
 */
namespace com.obrovan.dweb.Contracts.Rpc.Methods.Devices
{
    abstract class BaseDevicesRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "devices";
        }
    }
}
