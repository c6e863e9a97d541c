/*
 * Reuses GetGroup unchanged, so the group id is its single argument.
 */
namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class SetUnknownAnimalsGroupId : GetGroup
    {
        public SetUnknownAnimalsGroupId(int groupId) : base(groupId)
        {
        }
    }
}
