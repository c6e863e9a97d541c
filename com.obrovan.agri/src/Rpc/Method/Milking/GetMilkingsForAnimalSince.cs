using System;
using System.Collections.Generic;


namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Get milkings for animal since]
    // ~~~ Input ~~~
    // type: integer
    // type: DateTime
    // ~~~ Output ~~~
    // List of milkings (Milking Objects)
    // Method 2.10
    
    // Returns list of milkings for the given animal since the given date
    internal class GetMilkingsForAnimalSince : GetMilkings
    {
        #region Variables
        private readonly int _animalId;
        #endregion

        #region Constructor
        public GetMilkingsForAnimalSince(int animalId, DateTime dateVisit) 
            : base(dateVisit)
        {
            this._animalId = animalId;
        }

        #endregion 
       
        #region Private Methods

        protected override List<object> Arguments()
        {
            var arguments = new List<object>
            {
                this._animalId
            };
            
            arguments.AddRange(base.Arguments());

            return arguments;
        }

        #endregion
    }
}
