/*
 * Puts every subclass's calls in the processunit module.
 */
namespace com.obrovan.dweb.Contracts.Rpc.Methods.ProcessUnit
{
    abstract class BaseProcessUnitRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "processunit";
        }
    }
}
