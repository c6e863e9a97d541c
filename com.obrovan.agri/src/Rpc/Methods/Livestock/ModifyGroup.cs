/*
 * Reuses AddGroup unchanged, sending the whole Group as its only argument.
 */
using com.obrovan.agri.services.livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class ModifyGroup : AddGroup
    {
        public ModifyGroup(Group group) : base(group)
        {
        }
    }
}
