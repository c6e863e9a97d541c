/*
 * Base for firmware commands in the firmware module. The only argument is the host name given to
 * the constructor, unless a subclass overrides Arguments.
 */
using System.Collections.Generic;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.Contracts.Rpc.Methods.Firmware
{
    abstract class BaseFirmwareRpcMethod : BaseRpcMethod
    {
        readonly HostName _hostName;
        protected override string ModuleName()
        {
            return "firmware";
        }

        protected BaseFirmwareRpcMethod(HostName hostName)
        {
            _hostName = hostName;
        }

        protected override List<object> Arguments()
        {
            return new List<object>{_hostName};
        }
    }
}
