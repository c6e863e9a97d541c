/*
 * Sends the animal feed settings calls. Each method wraps its argument in one request object,
 * invokes it on the inherited Connection and converts the reply with ToObject.
 */
using com.obrovan.agri.Rpc.Methods.AnimalFeedSettings;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.feeding.animalfeedsettings
{
    public class AnimalFeedSettingsServiceProxy : BaseDWebServiceProxy
    {
        public AnimalFeedSettingsServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        public AnimalFeedSettings GetAnimalFeedSettings(int animalId)
        {
            // The settings object is rebuilt from the reply by the converter attached to
            // AnimalFeedSettings.
            return Connection.Invoke(new GetAnimalFeedSettings(animalId)).ToObject<AnimalFeedSettings>(); 
        }

        public bool ModifyAnimalFeedSettings(AnimalFeedSettings animalFeedSettings)
        {
            // Add, modify and remove return the server's reply as a bool; no local check of the
            // settings happens first.
            return Connection.Invoke(new ModifyAnimalFeedSettings(animalFeedSettings)).ToObject<bool>();
        }

        public bool AddAnimalFeedSettings(AnimalFeedSettings animalFeedSettings)
        {
            return Connection.Invoke(new AddAnimalFeedSettings(animalFeedSettings)).ToObject<bool>();
        }

        public bool RemoveAnimalFeedSettings(int animalId)
        {
            return Connection.Invoke(new RemoveAnimalFeedSettings(animalId)).ToObject<bool>();
        }
    }
}
