namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Remove visits with animal ID]
    // ~~~ Input ~~~
    // Animal ID
    // ~~~ Output ~~~
    // void
    
    // Removes all milkings        
    internal class RemoveMilkings : GetMilkData
    {
        #region Constructor
        
        public RemoveMilkings(int animalId) 
            : base(animalId)
        {
        }

        #endregion
    }
}
