/*
 * Adapts three com.obrovan agri services to the library's own service interfaces. Each adapter
 * creates its underlying service either with no arguments or over a given DWebChannel, and
 * forwards its single query unchanged. Dispose passes straight through to the wrapped service, so
 * the adapter owns that service and must be disposed to release it.
 */
using com.obrovan.dweb.interfacing;
using System;
using System.Collections.Generic;

namespace TaurusLibrary.Domain
{
    public class ActivityService : IActivityService, IDisposable
    {
        /// <summary>
        /// Created in either constructor and never replaced, so one adapter always talks to the
        /// same service instance.
        /// </summary>
        private readonly com.obrovan.agri.services.activity.ActivityService _service;

        public ActivityService()
        {
            _service = new com.obrovan.agri.services.activity.ActivityService();
        }

        public ActivityService(DWebChannel channel)
        {
            _service = new com.obrovan.agri.services.activity.ActivityService(channel);
        }

        public List<com.obrovan.agri.activity.Activity> GetLactivatorData(int animalId, com.obrovan.agri.activity.LactivatorActivityTypes type)
        {
            return _service.GetLactivatorData(animalId, type);
        }

        public void Dispose()
        {
            _service.Dispose();
        }
    }

    public class EatingService : IEatingService, IDisposable
    {
        private readonly com.obrovan.agri.services.eating.service.EatingService _service;

        public EatingService()
        {
            _service = new com.obrovan.agri.services.eating.service.EatingService();
        }

        public EatingService(DWebChannel channel)
        {
            _service = new com.obrovan.agri.services.eating.service.EatingService(channel);
        }

        /// <summary>
        /// Queries a span given by a start date and an end date, whereas the rumination adapter
        /// asks for a count of summaries ending at a date.
        /// </summary>
        public List<com.obrovan.agri.services.eating.domain.EatingAnimalSummary> GetAnimalSummaries(int animalId, System.DateTime dateStart,
            System.DateTime dateEnd)
        {
            return _service.GetAnimalSummaries(animalId, dateStart, dateEnd);
        }

        public void Dispose()
        {
            _service.Dispose();
        }
    }

    public class RuminationService : IRuminationService, IDisposable
    {
        private readonly com.obrovan.agri.rumination.services.rumination.service.RuminationService _service;

        public RuminationService()
        {
            _service = new com.obrovan.agri.rumination.services.rumination.service.RuminationService();
        }

        public RuminationService(DWebChannel channel)
        {
            _service = new com.obrovan.agri.rumination.services.rumination.service.RuminationService(channel);
        }

        /// <summary>
        /// Passes the end date and the number of summaries wanted straight to the wrapped service.
        /// </summary>
        public List<com.obrovan.agri.rumination.services.rumination.domain.RuminationAnimalSummary> GetAnimalSummaries(int animalId, System.DateTime lastDate,
            int numberOfSummaries)
        {
            return _service.GetAnimalSummaries(animalId, lastDate, numberOfSummaries);
        }

        public void Dispose()
        {
            _service.Dispose();
        }
    }
}
