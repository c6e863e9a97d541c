/*
 * Defines an RPC method whose only argument is the AnimalFeedSettings object it was constructed
 * with. ModifyAnimalFeedSettings inherits this argument list unchanged.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.AnimalFeedSettings
{
	internal class AddAnimalFeedSettings : Contracts.Rpc.Methods.AnimalFeedSettings.BaseAnimalFeedSettingsRpcMethod
	{
	    private readonly feeding.animalfeedsettings.AnimalFeedSettings _animalFeedSettings;

	    public AddAnimalFeedSettings(feeding.animalfeedsettings.AnimalFeedSettings animalFeedSettings)
	    {
	        _animalFeedSettings = animalFeedSettings;
	    }

	    protected override List<object> Arguments()
	    {
	        return new List<object> {_animalFeedSettings};
	    }
	}
}
