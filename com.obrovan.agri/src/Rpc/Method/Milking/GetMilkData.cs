using System.Collections.Generic;
using com.obrovan.agri.services.milking;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("milking.swisstest")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Get milk data]
    // ~~~ Input ~~~
    // Animal ID
    // ~~~ Output ~~~
    // MilkData or null
    // Method 2.7
    
    // Milk data based on animal id      
    internal class GetMilkData : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Variables

        private readonly int _animalId;
        #endregion

        #region Constructor

        public GetMilkData(int animalId)
        {
            this._animalId = animalId;
        }

        #endregion

        #region Private Methods

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                this._animalId
            };
        }

        #endregion
    }
}
