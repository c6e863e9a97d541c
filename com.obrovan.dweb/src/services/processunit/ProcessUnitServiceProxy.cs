/*
 * Asks the connected unit for its version by invoking a GetVersion RPC for the given host name and
 * reading the result as a string.
 */
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.services.processunit
{
    public class ProcessUnitServiceProxy : BaseDWebServiceProxy
    {
        public ProcessUnitServiceProxy(DWebChannel channel)
            : base(channel)
        {
        }

        public string GetVersion(HostName hostName)
        {
            return Connection.Invoke(new Rpc.Methods.ProcessUnit.GetVersion(hostName)).ToObject<string>();
        }
    }
}
