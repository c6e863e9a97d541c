/*
 * Inherits everything from GetAnimalFeedSettings and passes the animal id to its constructor.
 */
namespace com.obrovan.agri.Rpc.Methods.AnimalFeedSettings
{
	internal class RemoveAnimalFeedSettings : GetAnimalFeedSettings
	{
	    public RemoveAnimalFeedSettings(int animalId) : base(animalId)
	    {
	    }
	}
}
