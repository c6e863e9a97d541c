/*
 * Shared base for the milking RPC method classes, supplying the module name "milk" to
 * BaseRpcMethod through its ModuleName override.
 */
using System.Runtime.CompilerServices;
using com.obrovan.dweb.Contracts.Rpc.Methods;

[assembly: InternalsVisibleTo("milking.swisstest")]
namespace com.obrovan.agri.Contracts.Rpc.Method.Milking
{
    internal abstract class BaseMilkingRpcMethod : BaseRpcMethod
    {
        #region Methods
        
        protected override string ModuleName() 
        {
            return "milk";
        }

        #endregion
    }
}
