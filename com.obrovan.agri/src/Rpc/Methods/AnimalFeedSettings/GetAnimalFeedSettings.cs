/*
 * A request that asks the animalfeedsettings module for one animal's settings, sending the animal
 * ID as its only positional argument.
 */
using System.Collections.Generic;

namespace com.obrovan.agri.Rpc.Methods.AnimalFeedSettings
{
	internal class GetAnimalFeedSettings : Contracts.Rpc.Methods.AnimalFeedSettings.BaseAnimalFeedSettingsRpcMethod
	{
	    private readonly int _animalId;
	    public GetAnimalFeedSettings(int animalId)
	    {
	        _animalId = animalId;
	    }

	    protected override List<object> Arguments()
	    {
	        return new List<object> {_animalId};
	    }
	}
}
