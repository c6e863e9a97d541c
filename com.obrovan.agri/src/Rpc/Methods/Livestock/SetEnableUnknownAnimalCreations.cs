/*
 * Sends the one bool passed to the constructor as the only argument of the livestock call, stored
 * once and returned unchanged by Arguments.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class SetEnableUnknownAnimalCreations : BaseLivestockRpcMethod
    {
        readonly bool _enabled;
        public SetEnableUnknownAnimalCreations(bool enabled)
        {
            _enabled = enabled;
        }
        protected override List<object> Arguments()
        {
            return new List<object> { _enabled };
        }
    }
}
