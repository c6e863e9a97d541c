using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("milking.swisstest")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Get info [Visits]]
    // ~~~ Input ~~~
    // Animal ID
    // ~~~ Output ~~~
    // List of milkings (Milking Objects)
    // Method 2.5
    
    // Returns list of milkings based on animal id    
    internal class GetMilkingsForAnimal : GetMilkData
    {
        #region Constructor
        
        public GetMilkingsForAnimal(int animalId) 
            : base(animalId)
        { }

        #endregion

    }
}
