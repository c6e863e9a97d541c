/*
 * Public feed settings service that forwards each get, add, modify and remove call unchanged to
 * the proxy it hands to its base class, then returns that proxy's result. The parameterless
 * constructor takes its channel from DWebChannel.GetChannel(), while the other constructor lets
 * callers supply one.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.services;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;

namespace com.obrovan.agri.feeding.animalfeedsettings
{
    public class AnimalFeedSettingsService : BaseDWebService<AnimalFeedSettingsServiceProxy>, IAnimalFeedSettingsService, IDisposable
    {
        public AnimalFeedSettingsService() : this(DWebChannel.GetChannel())
        {
        }

        public AnimalFeedSettingsService(DWebChannel channel) : base(new AnimalFeedSettingsServiceProxy(channel))
        {
        }

        public AnimalFeedSettings GetAnimalFeedSettings(int animalId)
        {
            return ServiceProxy.GetAnimalFeedSettings(animalId);
        }

        public bool ModifyAnimalFeedSettings(AnimalFeedSettings settings)
        {
            return ServiceProxy.ModifyAnimalFeedSettings(settings);
        }

        public bool AddAnimalFeedSettings(AnimalFeedSettings settings)
        {
            return ServiceProxy.AddAnimalFeedSettings(settings);
        }

        public bool RemoveAnimalFeedSettings(int animalId)
        {
            return ServiceProxy.RemoveAnimalFeedSettings(animalId);
        }

        /// <summary>
        /// An empty list means this service registers no event templates.
        /// </summary>
        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        /// <summary>
        /// Left empty, so any event delivered here is ignored.
        /// </summary>
        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {

        }

        
    }
}
