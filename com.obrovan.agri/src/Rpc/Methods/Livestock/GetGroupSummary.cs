/*
 * Reuses GetGroup unchanged, sending the same single group id argument.
 */
namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetGroupSummary : GetGroup
    {
        public GetGroupSummary(int groupId) : base(groupId)
        {
        }
    }
}
