using System.Runtime.CompilerServices;
using com.obrovan.agri.services.milking;


[assembly: InternalsVisibleTo("milking.swisstest")]
[assembly: InternalsVisibleTo("milking.soaktest")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Get Last Milking]
    // ~~~ Input ~~~
    // Animal ID, type: int
    // ~~~ Output ~~~
    // Info
    // Method 2.4
    
    // Identical in arguments to Method 2.7
    internal class GetLastMilking : GetMilkData
    {
        #region Constructor
        
        public GetLastMilking(int animalId) 
            : base(animalId)
        { }

        #endregion
    }
}
