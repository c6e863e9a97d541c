using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Modify milking]
    // ~~~ Input ~~~
    // milking
    // ~~~ Output ~~~
    // Int
    // Method 2.3
    
    // Modifies a milking
    internal class ModifyMilking : AddMilking
    {
        #region Constructor
        
        public ModifyMilking(com.obrovan.agri.services.milking.Milking milking) 
            : base(milking)
        {
        }

        #endregion
    }
}
