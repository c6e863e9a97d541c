/*
 * Supplies the module name "animallist" for every RPC method derived from it.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.AnimalList
{
    internal abstract class BaseAnimalListRpcMethod : BaseRpcMethod
    {
        protected override string ModuleName()
        {
            return "animallist";
        }
    }
}
