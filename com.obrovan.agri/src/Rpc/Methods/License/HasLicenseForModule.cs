/*
 * A license-module call that carries one module name and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.License;

namespace com.obrovan.agri.Rpc.Methods.License
{
    internal class HasLicenseForModule : BaseLicenseRpcMethod
    {
        private readonly string _module;

        public HasLicenseForModule(string module)
        {
            _module = module;
        }

        /// <summary>
        /// Builds a new one-element list on each call; a null module stays in the list as a null
        /// element.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_module};
        }
    }
}
