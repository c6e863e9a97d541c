using System.Runtime.CompilerServices;
using com.obrovan.agri.services.milking;

[assembly: InternalsVisibleTo("milking.swisstest")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [ModifyMilkData]
    // ~~~ Input ~~~
    // Milk Data
    // ~~~ Output ~~~
    // Success/Fail Code
    // Method 2.8
    
    // Modifies existing milk data
    internal class ModifyMilkData : AddMilkData
    {
        #region Constructor
        
        public ModifyMilkData(MilkData milkData) 
            : base(milkData)
        {
        }

        #endregion
    }
}
