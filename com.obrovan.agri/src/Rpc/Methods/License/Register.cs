/*
 * Defines a license RPC method whose two arguments are an unlock code followed by the bytes of a
 * license file.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.License;

namespace com.obrovan.agri.Rpc.Methods.License
{
    internal class Register : BaseLicenseRpcMethod
    {
        private readonly string _unlockCode;
        private readonly byte[] _licenseFileBytes;

        public Register(string unlockCode, byte[] licenseFileBytes)
        {
            _unlockCode = unlockCode;
            // Only the array reference is stored, so changes to the array before the call is made
            // show up in the arguments.
            _licenseFileBytes = licenseFileBytes;
        }

        protected override List<object> Arguments()
        {
            return new List<object> {_unlockCode, _licenseFileBytes};
        }
    }
}
