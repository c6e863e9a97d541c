/*
 * Wraps one MilkData as an RPC call whose argument list holds only that object. ModifyMilkData and
 * ModifyAnimalMilkSettings inherit this unchanged, so all three send the same argument shape.
 */
using System.Collections.Generic;
using com.obrovan.agri.services.milking;


namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Add Milk Data]
    // ~~~ Input ~~~
    // Milk Data
    // ~~~ Output ~~~
    // Success/Fail Code
    // Method 2.1
    
    // Stores milk data
    internal class AddMilkData : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Variables

        private readonly MilkData _milkData;

        #endregion

        #region Constructor

        public AddMilkData(MilkData milkData)
        {
            this._milkData = milkData;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a fresh list on each call, so changing a returned list does not affect later
        /// calls.
        /// </summary>
        protected override List<object> Arguments()
        {
            return new List<object>
            {
                this._milkData
            };
        }

        #endregion
    }
}
