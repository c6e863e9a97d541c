/*
 * A license-module call that carries one API license name and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.License;

namespace com.obrovan.agri.Rpc.Methods.License
{
    internal class HasApiLicenseType : BaseLicenseRpcMethod
    {
        private readonly string _apiLicense;

        public HasApiLicenseType(string apiLicense)
        {
            _apiLicense = apiLicense;
        }

        /// <summary>
        /// Builds a new one-element list on each call; a null name stays in the list as a null
        /// element.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_apiLicense};
        }
    }
}
