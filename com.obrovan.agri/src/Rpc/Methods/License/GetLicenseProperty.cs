/*
 * A license-module call that carries one property name and sends it as its only argument.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.License;

namespace com.obrovan.agri.Rpc.Methods.License
{
    internal class GetLicenseProperty : BaseLicenseRpcMethod
    {
        private readonly string _property;

        public GetLicenseProperty(string property)
        {
            _property = property;
        }

        /// <summary>
        /// Builds a new one-element list on each call; a null property stays in the list as a null
        /// element.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object> {_property};
        }
    }
}
