using System.Runtime.CompilerServices;
using com.obrovan.agri.services.milking;

[assembly: InternalsVisibleTo("agri.services.milking.test")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Remove milk data]
    // ~~~ Input ~~~
    // Animal ID
    // ~~~ Output ~~~
    // True
    // Method 2.11
    
    // Removes the current MilkData        
    internal class RemoveMilkData : GetMilkData
    {
        #region Constructor
        
        public RemoveMilkData(int animalId) 
            : base(animalId)
        { }

        #endregion
    }
}
