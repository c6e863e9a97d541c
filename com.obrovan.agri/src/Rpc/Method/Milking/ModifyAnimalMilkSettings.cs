using System.Runtime.CompilerServices;
using com.obrovan.agri.services.milking;

[assembly: InternalsVisibleTo("agri.services.milking.test")]
namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [ModifyAnimalMilkSettings]
    // ~~~ Input ~~~
    // Milk Data
    // ~~~ Output ~~~
    // Success/Fail Code
    
    // Modifies existing milk data
    internal class ModifyAnimalMilkSettings : AddMilkData
    {
        #region Constructor
        
        public ModifyAnimalMilkSettings(MilkData milkData) 
            : base(milkData)
        {
        }

        #endregion
    }
}
