/*
 * Sends the same single feed-settings argument as AddAnimalFeedSettings, differing only in its
 * class.
 */
namespace com.obrovan.agri.Rpc.Methods.AnimalFeedSettings
{
	internal class ModifyAnimalFeedSettings : AddAnimalFeedSettings
	{
	    public ModifyAnimalFeedSettings(feeding.animalfeedsettings.AnimalFeedSettings animalFeedSettings) : base(animalFeedSettings)
	    {
	    }
	}
}
