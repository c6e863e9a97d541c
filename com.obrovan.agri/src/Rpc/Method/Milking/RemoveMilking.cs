/*
 * Sends an animal id and a visit date as two RPC arguments, id first, with the date cut back to
 * the start of its day.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("milking.test")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Remove milking]
    // ~~~ Input ~~~
    // Int
    // DateTime
    // ~~~ Output ~~~
    // Bool
    // Method 2.6
    
    // Removes milking    
    internal class RemoveMilking : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Variables

        private readonly int _animalId;
        private readonly DateTime _dateVisit;

        #endregion

        #region Constructor

        public RemoveMilking(int animalId, DateTime dateVisit)
        {
            this._animalId = animalId;
            // Truncating to midnight means any time on the same calendar day gives identical
            // arguments; for example, 18:45 becomes 00:00 of that date.
            this._dateVisit = dateVisit.Date;
        }

        #endregion

        #region Private Methods

        protected override List<object> Arguments()
        {
            // The list order, id at index 0 and date at index 1, is the order the arguments are
            // sent in.
            return new List<object>
            {
                this._animalId,
                this._dateVisit
            };
        }

        #endregion
    }
}
