/*
 * Lazily builds and caches one client per farm service behind the single instance returned by
 * Current. Each getter creates its client only while its field is still null. It picks the channel
 * constructor if DWebChannel is set at that moment, and the default constructor otherwise. The
 * milking and feeding getters first ask the license service, so reading them also creates that
 * client. Dispose releases whatever was built and clears the fields, after which the same getters
 * rebuild on demand.
 */
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.plan;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.services.calendar.service;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.services.license;
using com.obrovan.agri.services.routing;
using com.obrovan.dweb.interfacing;

namespace TaurusLib
{
	public class ServiceManager : IServiceManager
	{
		/// <summary>
		/// Static and never cleared, so Current keeps returning this same object even after Dispose
		/// has run.
		/// </summary>
		private static ServiceManager _instance;

		// The services
		private ILivestockService _livestockService = null;
		private ILicenseService _licenseService = null;
		private ICalendarService _calendarService = null;
		private IMilkingService _milkingService = null;
		private IFeedService _feedService = null;
		private IAttentionService _attentionService = null;
		private IAnimalFeedSettingsService _animalFeedSettingsService = null;
		private IFeedPlanService _feedPlanService = null;
		private ILocationService _locationService = null;

		public static ServiceManager Current
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ServiceManager();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Private, so Current is the only way to obtain a manager.
		/// </summary>
		private ServiceManager()
		{
		}

		/// <summary>
		/// Read only at the moment a client is first created. For example, if a client was built
		/// while this was null, setting a channel later leaves that client unchanged; only clients
		/// built afterwards use it.
		/// </summary>
		public DWebChannel DWebChannel
		{
			get;
			set;
		}

		public ILivestockService LivestockService
		{
			get
			{
				if (_livestockService == null)
					_livestockService = DWebChannel == null
						? new LivestockService()
						: new LivestockService(DWebChannel);
				return _livestockService;
			}
		}

		public ILicenseService LicenseService
		{
			get
			{
				if (_licenseService == null)
					_licenseService = DWebChannel == null
						? new LicenseService()
						: new LicenseService(DWebChannel);
				return _licenseService;
			}
		}

		public ICalendarService CalendarService
		{
			get
			{
				if (_calendarService == null)
					_calendarService = DWebChannel == null
						? new CalendarService()
						: new CalendarService(DWebChannel);
				return _calendarService;
			}
		}

		public IMilkingService MilkingService
		{
			get
			{
				// Without the license the field stays null and null is returned. The license is
				// asked again on every read until the client exists, and never again after that.
				if (_milkingService == null && LicenseService.HasLicenseForModule("VELOS MILKING"))
					_milkingService = DWebChannel == null
						? new MilkingService()
						: new MilkingService(DWebChannel);
				return _milkingService;
			}
		}

		public IFeedService FeedService
		{
			get
			{
				// Same gate as milking: callers get null until the feeding license is granted, and
				// the check stops once the client exists.
				if (_feedService == null && LicenseService.HasLicenseForModule("VELOS FEEDING"))
					_feedService = DWebChannel == null
						? new FeedService()
						: new FeedService(DWebChannel);
				return _feedService;
			}
		}

		public IAttentionService AttentionService
		{
			get
			{
				if (_attentionService == null)
					_attentionService = DWebChannel == null
						? new AttentionService()
						: new AttentionService(DWebChannel);
				return _attentionService;
			}
		}

		public IAnimalFeedSettingsService AnimalFeedSettingsService
		{
			get
			{
				if (_animalFeedSettingsService == null)
					_animalFeedSettingsService = DWebChannel == null
						? new AnimalFeedSettingsService()
						: new AnimalFeedSettingsService(DWebChannel);
				return _animalFeedSettingsService;
			}
		}

		public IFeedPlanService FeedPlanService
		{
			get
			{
				if (_feedPlanService == null)
					_feedPlanService = DWebChannel == null
						? new FeedPlanService()
						: new FeedPlanService(DWebChannel);
				return _feedPlanService;
			}
		}

		public ILocationService LocationService
		{
			get
			{
				if (_locationService == null)
					_locationService = DWebChannel == null
						? new LocationService()
						: new LocationService(DWebChannel);
				return _locationService;
			}
		}

		/// <summary>
		/// Each built client is disposed and its field cleared, so a later read creates a fresh
		/// connection instead of handing back a disposed one. Clients that were never built are
		/// skipped.
		/// </summary>
		public void Dispose()
		{
			if (_attentionService != null)
			{
				_attentionService.Dispose();
				_attentionService = null;
			}

			if (_calendarService != null)
			{
				_calendarService.Dispose();
				_calendarService = null;
			}

			if (_feedService != null)
			{
				_feedService.Dispose();
				_feedService = null;
			}

			if (_livestockService != null)
			{
				_livestockService.Dispose();
				_livestockService = null;
			}

			if (_licenseService != null)
			{
				_licenseService.Dispose();
				_licenseService = null;
			}

			if (_milkingService != null)
			{
				_milkingService.Dispose();
				_milkingService = null;
			}

			if (_animalFeedSettingsService != null)
			{
				_animalFeedSettingsService.Dispose();
				_animalFeedSettingsService = null;
			}

			if( _feedPlanService != null )
			{
				_feedPlanService.Dispose();
				_feedPlanService = null;
			}

			if (_locationService != null)
			{
				_locationService.Dispose();
				_locationService = null;
			}
		}
	}
}
