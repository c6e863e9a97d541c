/*
 * Declares a disposable contract to get, add, modify and remove one animal's feed settings, keyed
 * by animal id.
 */
using System;

namespace com.obrovan.agri.feeding.animalfeedsettings
{
    public interface IAnimalFeedSettingsService:IDisposable
    {
        AnimalFeedSettings GetAnimalFeedSettings(int animalId);
        bool ModifyAnimalFeedSettings(AnimalFeedSettings settings);
        bool AddAnimalFeedSettings(AnimalFeedSettings settings);
        bool RemoveAnimalFeedSettings(int animalId);
    }
}
