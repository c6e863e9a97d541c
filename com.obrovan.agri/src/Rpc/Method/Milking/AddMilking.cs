/*
 * Wraps one Milking record as an RPC call whose only argument is that record. ModifyMilking
 * inherits it, so both send identical argument lists.
 */
using System.Collections.Generic;
using com.obrovan.agri.services.milking;


namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Add Milking]
    // ~~~ Input ~~~
    // Milking
    // ~~~ Output ~~~
    // Success/Fail Code
    // Method 2.2
    
    // Stores milking
    internal class AddMilking : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Variables

        /// <summary>
        /// Fully qualified because, inside namespace com.obrovan.agri.Rpc.Method.Milking, the bare
        /// name Milking resolves to that namespace before the file's using directive is consulted.
        /// </summary>
        private readonly com.obrovan.agri.services.milking.Milking _milking;
		
        #endregion

        #region Constructor

        public AddMilking(com.obrovan.agri.services.milking.Milking milking)
        {
            this._milking = milking;
        }

        #endregion

        #region Private Methods

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                this._milking
            };
        }

        #endregion
    }
}
