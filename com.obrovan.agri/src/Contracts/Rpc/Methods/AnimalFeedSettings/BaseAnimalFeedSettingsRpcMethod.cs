/*
 * Base for settings request classes; ModuleName routes every derived call to animalfeedsettings.
 */
using com.obrovan.dweb.Contracts.Rpc.Methods;

namespace com.obrovan.agri.Contracts.Rpc.Methods.AnimalFeedSettings
{
	internal abstract class BaseAnimalFeedSettingsRpcMethod : BaseRpcMethod
	{
	    protected override string ModuleName()
	    {
	        return "animalfeedsettings";
	    }
	}
}
