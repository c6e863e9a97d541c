/*
 * Turns a command object into an RpcCall of module, method and arguments. Subclasses name the
 * module and may supply arguments.
 */
using System.Collections.Generic;
using System.Linq;
using com.obrovan.dweb.Rpc;

namespace com.obrovan.dweb.Contracts.Rpc.Methods
{
    public abstract class BaseRpcMethod: IRpcMethod
    {
        protected abstract string ModuleName();

        public RpcCall GetCall()
        {
            return new RpcCall(ModuleName(), Method(), Arguments());
        }

        protected virtual string Method()
        {
            // A capital letter after the first character gets an underscore before it, then
            // everything is lowered: a class named ReadDeviceState gives read_device_state.
            return string.Concat(GetType().Name.Select((x, i) => i > 0 && char.IsUpper(x) ? "_" + x : x.ToString())).ToLower();
        }

        protected virtual List<object> Arguments()
        {
            return null;
        }

    }
}
