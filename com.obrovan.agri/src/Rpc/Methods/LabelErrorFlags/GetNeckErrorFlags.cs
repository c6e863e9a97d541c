/*
 * Neck variant that inherits the leg version's module and its single id argument unchanged.
 */
namespace com.obrovan.agri.Rpc.Methods.LabelErrorFlags
{
    internal class GetNeckErrorFlags : GetLegErrorFlags
    {
        public GetNeckErrorFlags(int id) : base(id)
        {
        }
    }
}
