/*
 * Reports which licensed features are available by querying the license service of the injected
 * service manager. Each Has or Is property computes its answer once, on first read, through a
 * private check method. It stores that answer in a nullable field, so later reads return the
 * cached value even if the licenses change. HasGeaCode is separate and becomes true only when
 * TrySetGea receives the expected code. A missing license is logged as a warning, except for
 * feeding, milking and parlour feeding, which are logged as info lines that appear only when info
 * logging is on.
 */
using System;
using TaurusLibrary.Domain;

namespace TaurusLibrary
{
    public class LicenseManager : ILicenseManager
    {
        /// <summary>
        /// Null means not yet checked. After the first read of the matching property, the field
        /// holds the result, including false.
        /// </summary>
        private bool? _isGea;
        private bool? _hasTaurus;
        private bool? _hasDeLaval;
        private bool? _hasExternalList;
        private bool? _hasFeeding;
        private bool? _hasMilking;
        private bool? _hasFeedInParlour;

        private readonly IServiceManager _serviceManager;

        public bool IsGea
        {
            get
            {
                // The assignment inside ?? runs CheckGea only while the field is null. The value
                // of that assignment, which is now the stored result, is cast back to bool.
                return (bool)(_isGea ?? (_isGea = CheckGea()));
            }
        }

        public bool HasGeaCode { get; private set; }

        public bool HasTaurus
        {
            get
            {
                return (bool)(_hasTaurus ?? (_hasTaurus = CheckTaurusLicense()));
            }
        }

        public bool HasDeLaval
        {
            get
            {
                return (bool)(_hasDeLaval ?? (_hasDeLaval = CheckDeLavalLicense()));
            }
        }

        public bool HasExternalList
        {
            get
            {
                return (bool)(_hasExternalList ?? (_hasExternalList = CheckExternalListLicense()));
            }
        }

        public bool HasFeeding
        {
            get
            {
                return (bool)(_hasFeeding ?? (_hasFeeding = CheckFeedingLicense()));
            }
        }

        public bool HasMilking
        {
            get
            {
                return (bool)(_hasMilking ?? (_hasMilking = CheckMilkingLicense()));
            }
        }

        public bool HasFeedInParlour
        {
            get
            {
                return (bool)(_hasFeedInParlour ?? (_hasFeedInParlour = CheckFeedInParlourLicence()));
            }
        }

        public LicenseManager(IServiceManager serviceManager)
        {
            _serviceManager = serviceManager;
        }

        public void TrySetGea(string geaCode)
        {
            // A wrong code leaves HasGeaCode unchanged, so an earlier correct call stays in
            // effect.
            if (geaCode == "<GEA_CODE_PLACEHOLDER>")
            {
                HasGeaCode = true;
            }
            else
            {
                Logger.Warn("Entered an invalid GEA code");
            }
        }

        private bool CheckGea()
        {
            var serialNumber = _serviceManager.LicenseService.SerialNumber;
            // The first test passes when the last three characters of the serial number, read as a
            // number, equal 767.
            if (serialNumber != null && Convert.ToInt16(serialNumber.Substring(serialNumber.Length - 3)) == 767)
                return true;

            try
            {
                if (_serviceManager.LicenseService.HasModuleOption("VELOS_TAURUS_GEA"))
                    return true;
            }
            catch { }

            return false;
        }

        private bool CheckTaurusLicense()
        {
            // All four API licenses are required before the module licenses are checked at all,
            // and either of the two module names is enough.
            if (!CheckApiLicenses()) return false;

            if (_serviceManager.LicenseService.HasLicenseForModule("VELOS TAURUS")
                || _serviceManager.LicenseService.HasLicenseForModule("VELOS TAURUS V2"))
                return true;

            Logger.Warn("No license for Taurus or Taurus version out of date");
            return false;
        }

        private bool CheckApiLicenses()
        {
            // The checks run without short-circuiting so that every missing API license gets its
            // own warning, not just the first one found.
            var valid = true;

            if (!_serviceManager.LicenseService.HasApiLicenseType("LOCATION"))
            {
                Logger.Warn("No API location license");
                valid = false;
            }

            if (!_serviceManager.LicenseService.HasApiLicenseType("LIVESTOCK"))
            {
                Logger.Warn("No API livestock license");
                valid = false;
            }

            if (!_serviceManager.LicenseService.HasApiLicenseType("CALENDAR"))
            {
                Logger.Warn("No API calendar license");
                valid = false;
            }

            if (!_serviceManager.LicenseService.HasApiLicenseType("ATTENTION"))
            {
                Logger.Warn("No API attention license");
                valid = false;
            }

            return valid;
        }

        private bool CheckDeLavalLicense()
        {
            if (_serviceManager.LicenseService.HasModuleOption("VELOS_TAURUS_DELPRO"))
                return true;

            Logger.Warn("No license for DelPro");
            return false;
        }

        private bool CheckExternalListLicense()
        {
            if (_serviceManager.LicenseService.HasLicenseForModule("VELOS ANIMAL LIST"))
                return true;

            Logger.Warn("No license for module animal list");
            return false;
        }

        private bool CheckFeedingLicense()
        {
            if (!_serviceManager.LicenseService.HasApiLicenseType("FEEDING"))
            {
                Logger.Info("No API license for type feeding");
                return false;
            }

            if (!_serviceManager.LicenseService.HasLicenseForModule("VELOS FEEDING"))
            {
                Logger.Info("No license for module feeding");
                return false;
            }

            return true;
        }

        private bool CheckMilkingLicense()
        {
            if (_serviceManager.LicenseService.HasLicenseForModule("VELOS MILKING"))
                return true;

            Logger.Info("No license for module milking");
            return false;
        }

        private bool CheckFeedInParlourLicence()
        {
            try
            {
                // Relies on HasFeeding, which fills its own cache if it has not been read yet. Any
                // exception from the feed plan service counts as no parlour feeding.
                if (!HasFeeding) return false;
                if (_serviceManager.FeedPlanService.IsMilkParlorFeedingEnabled())
                    return true;
            }
            catch (Exception)
            {
                Logger.Info("Parlour feeding is not available");
                return false;
            }

            Logger.Info("Parlour feeding is not enabled");
            return false;
        }
    }
}
