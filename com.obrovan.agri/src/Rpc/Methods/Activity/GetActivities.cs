/*
 * An RPC call that asks for one animal's activities of a given integer type. Its arguments are the
 * animal id and then the type.
 */
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Activity;

namespace com.obrovan.agri.Rpc.Methods.Activity
{
    class GetActivities : BaseActivityRpcMethod
    {
        readonly int _animalId;
        readonly int _type;

        public GetActivities(int animalId, int type)
        {
            _animalId = animalId;
            _type = type;
        }

        protected override List<object> Arguments()
        {
            // The arguments go out in list order, animal id first and type second, so the list
            // must keep this order.
            return new List<object>
            {
                _animalId,
                _type
            };
        }
    }
}
