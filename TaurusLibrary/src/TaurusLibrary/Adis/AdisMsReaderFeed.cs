/*
 * Turns feeding definition events from an ADIS file into fixed feed amounts per animal. Each event
 * becomes a FeedInformation that validates itself on construction. ReadFeedInformation then finds
 * the cow by number and creates missing feed types on the fly. It writes the amounts into the
 * animal's feed settings, splitting off a milk parlour share when that is licensed.
 */
using Adis;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.services.feed;
using com.obrovan.agri.services.livestock;
using System;
using System.Collections.Generic;
using System.Linq;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Adis
{
    public class AdisMsReaderFeed
    {
        private readonly IServiceManager _serviceManager;

        private readonly ILicenseManager _licenseManager;

        private readonly ITaurusState _currentState;

        public AdisMsReaderFeed(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState state)
        {
            _serviceManager = serviceManager;
            _licenseManager = licenseManager;
            _currentState = state;
        }

        public void ReadFeedInformation(IAdisFile adisFile)
        {
            var feedInfos = GetFeedInformation(adisFile);
            ReadFeedInformation(feedInfos);
        }

        private class FeedInformation
        {
            public readonly int Number;

            public readonly int FeedType;

            public readonly double Total;

            public readonly double MilkParlourAmount;

            /// <summary>
            /// Starts true, and Validate can only clear it.
            /// </summary>
            public bool IsValid { get; private set; } = true;

            public FeedInformation(AdisEvent adisEvent)
            {
                Number = AdisHelper.GetData<int>(adisEvent, DdiConstant.CowNumber);
                FeedType = AdisHelper.GetData<int>(adisEvent, DdiConstant.FeedTypeNumber);
                Total = AdisHelper.GetData<double>(adisEvent, DdiConstant.FeedTotal);
                MilkParlourAmount = AdisHelper.GetData<double>(adisEvent, DdiConstant.FeedParlorTotal);
                Validate();
            }

            private void Validate()
            {
                if (!IsValid)
                {
                    return;
                }

                // Both checks always run, so a line with a bad number and a bad total logs two
                // warnings. Bounds are inclusive: totals of 0.0 and 30.0 pass.
                if (Number < 0 || Number > 999999)
                {
                    Logger.Warn("Feed information; invalid animal number {0}", Number);
                    IsValid = false;
                }

                if (Total < 0.0 || Total > 30.0)
                {
                    Logger.Warn("Feed information; invalid feed amount {0}", Total);
                    IsValid = false;
                }
            }
        }

        private static List<FeedInformation> GetFeedInformation(IAdisFile adisFile)
        {
            var definition = AdisHelper.GetDefinition(adisFile, DdiConstant.FeedingDefinition);
            if (definition == null)
            {
                return new List<FeedInformation>();
            }

            // With no feeding definition, the list is empty and the progress counter is
            // initialized to zero.
            return adisFile.GetEventsOfDefinition(definition).Select(e => new FeedInformation(e)).ToList();
        }

        private void ReadFeedInformation(List<FeedInformation> feedInfos)
        {
            // ToDictionary throws if the service returns two feed types with the same number.
            var currentFeedTypes = _serviceManager.FeedService.GetFeedTypes().ToDictionary(f => f.Number);

            _currentState.InitializeProcessCounter(feedInfos.Count);
            _currentState.SetState(State.ReadFeed);

            int progress = 0;
            foreach (var info in feedInfos)
            {
                // Progress advances before the skip checks, so invalid or unmatched lines still
                // count toward the total.
                _currentState.SetProgress(++progress);

                if (!info.IsValid)
                {
                    continue;
                }

                var cow = _serviceManager.LivestockService.GetAnimalByNumber(info.Number) as Cow;
                if (cow == null)
                {
                    Logger.Warn("Feed information; could not find cow: {0}", info.Number);
                    continue;
                }

                FeedType feedType;
                if (!currentFeedTypes.TryGetValue(info.FeedType, out feedType))
                {
                    Logger.Info("Creating new feed type: {0}", info.FeedType);
                    feedType = new FeedType(info.FeedType, info.FeedType, string.Format("Feed {0}", info.FeedType), 0);
                    _serviceManager.FeedService.AddFeedType(feedType);
                    // Caching the new type means later lines with the same number reuse it instead
                    // of adding it again.
                    currentFeedTypes[info.FeedType] = feedType;
                }

                var settings = _serviceManager.FeedSettingsService.GetAnimalFeedSettings(cow.AnimalID);

                var keyFeeder = Tuple.Create(FeedingLocationCategory.OTHER, feedType);

                bool isNew = false;
                // Settings belonging to another animal are treated as absent and replaced by a
                // fresh object, which is then added rather than modified.
                if (settings == null || settings.AnimalId != cow.AnimalID)
                {
                    settings = new AnimalFeedSettings { AnimalId = cow.AnimalID };
                    isNew = true;
                }

                if (_licenseManager.HasFeedInParlour)
                {
                    // Kilogram-style amounts are scaled by 1000 and rounded to int. Total 8.5 with
                    // parlour 2.0 gives 6500 for the feeder and 2000 for the parlour. With parlour
                    // 5 and total 3, the feeder is clamped to 0 while the parlour still gets 5000.
                    settings.FixedAmounts[keyFeeder] = Math.Max(0, Convert.ToInt32((info.Total - info.MilkParlourAmount) * 1000));
                    var keyParlor = Tuple.Create(FeedingLocationCategory.MILK_PARLOUR, feedType);
                    settings.FixedAmounts[keyParlor] = Convert.ToInt32(info.MilkParlourAmount * 1000);
                }
                else
                {
                    // The whole total goes to the feeder key, and any parlour entry already in
                    // FixedAmounts is left as it was.
                    settings.FixedAmounts[keyFeeder] = Convert.ToInt32(info.Total * 1000);
                }

                if (isNew)
                {
                    _serviceManager.FeedSettingsService.AddAnimalFeedSettings(settings);
                }
                else
                {
                    _serviceManager.FeedSettingsService.ModifyAnimalFeedSettings(settings);
                }
            }
        }
    }
}
