/*
 * Offers rumination queries to callers and forwards them to RuminationServiceProxy only when the
 * stored version or the current channel version reaches 583; below that it returns an empty list.
 * It lists no service events and does nothing with incoming events.
 */
using System;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using System.Collections.Generic;
using com.obrovan.agri.rumination.services.rumination.domain;

namespace com.obrovan.agri.rumination.services.rumination.service
{
    public class RuminationService : BaseDWebService<RuminationServiceProxy>
    {
        private int _version;

        /// <summary>
        /// Reads the shared channel twice, once for the proxy and once for the version.
        /// </summary>
        public RuminationService() : this(DWebChannel.GetChannel(), DWebChannel.GetChannel().Version)
        {
        }

        public RuminationService(DWebChannel channel, int version) : base(new RuminationServiceProxy(channel))
        {
            _version = version;
        }

        public RuminationService(DWebChannel channel) : base(new RuminationServiceProxy(channel))
        {
            _version = channel.Version;
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        public List<RuminationAnimalSummary> GetAnimalSummaries(int animalID, DateTime lastDate, int numberOfSummaries)
        {
            // Either version is enough: with _version at 580 and a channel at 590, the proxy is
            // still called.
            if (_version >= 583 || Channel.Version >= 583)
            {
                return ServiceProxy.GetAnimalSummaries(animalID, lastDate, numberOfSummaries);
            }
            else
            {
                return new List<RuminationAnimalSummary>();
            }
        }
    }
}
