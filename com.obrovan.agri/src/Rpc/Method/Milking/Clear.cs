namespace com.obrovan.agri.Rpc.Method.Milking
{
    // [Clear]
    // ~~~ Input ~~~
    // -
    // ~~~ Output ~~~
    // None
    // Method 2.12
    
    // Clear all data
    internal class Clear : Contracts.Rpc.Method.Milking.BaseMilkingRpcMethod
    {
        #region Constructor
        
        #endregion

        #region Private Methods

        #endregion
    }
}
