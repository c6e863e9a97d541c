/*
 * Sends a single visit date as the RPC argument. GetMilkingsForAnimalSince extends it by putting
 * an animal id in front of that date.
 */
using System;
using System.Collections.Generic;


namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Get visits]
    // ~~~ Input ~~~
    // DateVisit
    // ~~~ Output ~~~
    // List of milkings (Milking Objects)
    // Method 2.9
    
    // Returns list of milkings     
    internal class GetMilkings : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Variables

        private readonly DateTime _dateVisit;

        #endregion

        #region Constructor

        public GetMilkings(DateTime dateVisit)
        {
            // Date drops the time of day but keeps the Kind, so 14:30 and 09:00 on the same day
            // both become that day's midnight and give the same argument.
            this._dateVisit = dateVisit.Date;
        }

        #endregion

        #region Private Methods

        protected override List<object> Arguments()
        {
            return new List<object>
            {
                this._dateVisit
            };
        }

        #endregion
    }
}
