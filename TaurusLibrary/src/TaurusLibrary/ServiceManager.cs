/*
 * Holds one lazily created instance of each service that Taurus uses. On first access a getter
 * builds its service over DWebChannel when that is set, or with the service's parameterless
 * constructor otherwise, and returns that same instance from then on. DWebChannel must therefore
 * be set before a service is first used, because a service that already exists keeps the channel
 * it was built with. Dispose disposes the channel and every created service and sets them to null,
 * so the next access builds fresh services, and with DWebChannel now null these use the
 * parameterless constructors.
 */
using com.obrovan.agri.animallist;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.plan;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.services.calendar.service;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.license;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.services.routing;
using com.obrovan.dweb.interfacing;
using System;
using TaurusLibrary.Domain;

namespace TaurusLibrary
{
    public class ServiceManager : IServiceManager, IDisposable
    {
        /// <summary>
        /// Each backing field stays null until its getter first runs, and becomes null again after
        /// Dispose.
        /// </summary>
        private ILicenseService _licenseService;

        private ILivestockService _livestockService;
        private IAttentionService _attentionService;
        private IActivityService _activityService;
        private IEatingService _eatingService;
        private IRuminationService _ruminationService;
        private ICalendarService _calendarService;
        private ILocationService _locationService;
        private IAnimalFeedSettingsService _feedSettingsService;
        private IFeedPlanService _feedPlanService;
        private IFeedService _feedService;
        private IMilkingService _milkingService;
        private IAnimalListService _animalListService;

        /// <summary>The service manager a program shares between its parts: the form and its jobs, or the console program.</summary>
        public static ServiceManager Current { get; } = new ServiceManager();

        /// <summary>
        /// Read only when a service is first created. Changing it later does not affect services
        /// already built.
        /// </summary>
        public DWebChannel DWebChannel { get; set; }

        public ILicenseService LicenseService
        {
            get
            {
                if (_licenseService == null)
                    _licenseService = DWebChannel == null ? new LicenseService() : new LicenseService(DWebChannel);

                return _licenseService;
            }
        }

        public ILivestockService LivestockService
        {
            get
            {
                if (_livestockService == null)
                {
                    // Creating the livestock service also reads LicenseService, which creates the
                    // license service if it does not exist yet.
                    _livestockService = DWebChannel == null ? new LivestockService() : new LivestockService(DWebChannel);

                    // The check runs only when the service is created, so the message is logged at
                    // most once until Dispose resets the field.
                    if (LicenseService.HasApiLicenseType("LIVESTOCK") && _livestockService.MaxResponders < 2)
                        Logger.Info("Only a single responder is allowed in Velos; Taurus will not be able to write a second responder");
                }

                return _livestockService;
            }
        }

        public IAttentionService AttentionService
        {
            get
            {
                if (_attentionService == null)
                    _attentionService = DWebChannel == null ? new AttentionService() : new AttentionService(DWebChannel);

                return _attentionService;
            }
        }

        public IActivityService ActivityService
        {
            get
            {
                // The fully qualified name selects Taurus's own ActivityService wrapper in
                // TaurusLibrary.Domain. EatingService and RuminationService below do the same.
                if (_activityService == null)
                    _activityService = DWebChannel == null ? new TaurusLibrary.Domain.ActivityService() : new TaurusLibrary.Domain.ActivityService(DWebChannel);

                return _activityService;
            }
        }

        public IEatingService EatingService
        {
            get
            {
                if (_eatingService == null)
                    _eatingService = DWebChannel == null ? new TaurusLibrary.Domain.EatingService() : new TaurusLibrary.Domain.EatingService(DWebChannel);

                return _eatingService;
            }
        }

        public IRuminationService RuminationService
        {
            get
            {
                if (_ruminationService == null)
                    _ruminationService = DWebChannel == null ? new TaurusLibrary.Domain.RuminationService() : new TaurusLibrary.Domain.RuminationService(DWebChannel);

                return _ruminationService;
            }
        }

        public ICalendarService CalendarService
        {
            get
            {
                if (_calendarService == null)
                    _calendarService = DWebChannel == null ? new CalendarService() : new CalendarService(DWebChannel);

                return _calendarService;
            }
        }

        public ILocationService LocationService
        {
            get
            {
                if (_locationService == null)
                    _locationService = DWebChannel == null ? new LocationService() : new LocationService(DWebChannel);

                return _locationService;
            }
        }

        public IAnimalFeedSettingsService FeedSettingsService
        {
            get
            {
                if (_feedSettingsService == null)
                    _feedSettingsService = DWebChannel == null ? new AnimalFeedSettingsService() : new AnimalFeedSettingsService(DWebChannel);

                return _feedSettingsService;
            }
        }

        public IFeedPlanService FeedPlanService
        {
            get
            {
                if (_feedPlanService == null)
                    _feedPlanService = DWebChannel == null ? new FeedPlanService() : new FeedPlanService(DWebChannel);

                return _feedPlanService;
            }
        }

        public IFeedService FeedService
        {
            get
            {
                if (_feedService == null)
                    _feedService = DWebChannel == null ? new FeedService() : new FeedService(DWebChannel);

                return _feedService;
            }
        }

        public IMilkingService MilkingService
        {
            get
            {
                if (_milkingService == null)
                    _milkingService = DWebChannel == null ? new MilkingService() : new MilkingService(DWebChannel);

                return _milkingService;
            }
        }

        public IAnimalListService AnimalListService
        {
            get
            {
                if (_animalListService == null)
                    _animalListService = DWebChannel == null ? new AnimalListService() : new AnimalListService(DWebChannel);

                return _animalListService;
            }
        }

        /// <summary>
        /// Because Current is static, disposing it resets the shared instance for every user. The
        /// animal list service is disposed only when it is an AnimalListService, and any other
        /// implementation is dropped without disposal.
        /// </summary>
        public void Dispose()
        {
            // After this, the getters fall back to parameterless constructors unless a new channel
            // is assigned.
            DWebChannel?.Dispose();
            DWebChannel = null;

            _licenseService?.Dispose();
            _licenseService = null;

            _attentionService?.Dispose();
            _attentionService = null;

            _activityService?.Dispose();
            _activityService = null;

            _eatingService?.Dispose();
            _eatingService = null;

            _ruminationService?.Dispose();
            _ruminationService = null;

            _calendarService?.Dispose();
            _calendarService = null;

            _feedService?.Dispose();
            _feedService = null;

            _livestockService?.Dispose();
            _livestockService = null;

            _milkingService?.Dispose();
            _milkingService = null;

            _feedSettingsService?.Dispose();
            _feedSettingsService = null;

            _feedPlanService?.Dispose();
            _feedPlanService = null;

            _locationService?.Dispose();
            _locationService = null;

            (_animalListService as AnimalListService)?.Dispose();
            _animalListService = null;
        }
    }
}
