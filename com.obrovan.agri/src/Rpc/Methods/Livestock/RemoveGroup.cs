/*
 * Reuses GetGroup unchanged, so the group id is its single argument.
 */
namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class RemoveGroup : GetGroup
    {
        public RemoveGroup(int groupId) : base(groupId)
        {
        }
    }
}
