/*
 * Gathers the services used for export behind one disposable interface: licences, livestock,
 * calendar, milking, feeding and feed plans, attention, location, activity, eating, rumination and
 * animal lists. Each service is read-only; only DWebChannel can also be set.
 */
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.license;
using com.obrovan.agri.services.calendar.service;
using com.obrovan.agri.services.milking;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.feeding.plan;
using com.obrovan.agri.services.routing;
using com.obrovan.agri.animallist;
using com.obrovan.dweb.interfacing;

namespace TaurusLibrary.Domain
{
    /// <summary>
    /// Being IDisposable, an implementation is disposed through this interface.
    /// </summary>
    public interface IServiceManager : System.IDisposable
    {
        #region Properties

        /// <summary>The DWebChannel</summary>
        DWebChannel DWebChannel { set; get; }

        /// <summary>The LivestockService</summary>
        ILivestockService LivestockService { get; }

        /// <summary>The LicenseService.</summary>
        ILicenseService LicenseService { get; }

        /// <summary>The CalendarService</summary>
        ICalendarService CalendarService { get; }

        /// <summary>The MilkingService</summary>
        IMilkingService MilkingService { get; }

        /// <summary>The FeedService</summary>
        IFeedService FeedService { get; }

        /// <summary>The Attention Service</summary>
        IAttentionService AttentionService { get; }

        /// <summary>The AnimalFeedSettingsService</summary>
        IAnimalFeedSettingsService FeedSettingsService { get; }

        /// <summary>The FeedPlanService</summary>
        IFeedPlanService FeedPlanService { get; }

        /// <summary>The LocationService</summary>
        ILocationService LocationService { get; }

        /// <summary>The ActivityService</summary>
        IActivityService ActivityService { get; }

        /// <summary>The EatingService</summary>
        IEatingService EatingService { get; }

        /// <summary>The RuminationService</summary>
        IRuminationService RuminationService { get; }

        /// <summary>The AnimalListService</summary>
        IAnimalListService AnimalListService { get; }

        #endregion
    }
}
