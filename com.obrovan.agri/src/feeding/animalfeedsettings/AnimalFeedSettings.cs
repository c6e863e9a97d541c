/*
 * Holds one animal's feed settings: an enabled flag, meals to skip, a curve offset, a feeding
 * percentage and a table of fixed amounts keyed by location category and feed type.
 * Newtonsoft.Json reads and writes it through the named converter instead of property by property.
 * The object owns its fixed-amount dictionary, and the setter copies entries into it. Equals
 * compares the scalar fields first and only then compares the table entry by entry.
 */
using System;
using com.obrovan.dweb.io;
using System.Collections.Generic;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Feeding.AnimalFeedSettings;

namespace com.obrovan.agri.feeding.animalfeedsettings
{
    [JsonConverter(typeof(AnimalFeedSettingsConverter))]
    public class AnimalFeedSettings : AbstractServerDataObject
    {
        /// <summary>
        /// Created once and never replaced, so every instance owns its own dictionary; Tuple keys
        /// compare by their two items.
        /// </summary>
        private Dictionary<Tuple<FeedingLocationCategory, com.obrovan.agri.services.feed.FeedType>, int>
            _fixedAmounts = new Dictionary<Tuple<FeedingLocationCategory, agri.services.feed.FeedType>, int>();

        public int AnimalId { get; set; }

        public bool IsEnabled { get; set; }

        public int MealsToSkip { get; set; }

        public int OffsetFeedingCurve { get; set; }

        public int FeedingPercentage { get; set; }

        public Dictionary<Tuple<FeedingLocationCategory, com.obrovan.agri.services.feed.FeedType>, int>
            FixedAmounts
        {
            get { return _fixedAmounts; }
            set
            {
                // A null assignment is ignored and leaves the current entries in place, so passing
                // null to the constructor yields an empty table.
                if (value != null)
                {
                    // Copying instead of storing the reference means later changes to the caller's
                    // dictionary do not reach this object.
                    _fixedAmounts.Clear();
                    foreach (var feedTypeFeedLocation in value.Keys)
                    {
                        _fixedAmounts.Add(feedTypeFeedLocation, value[feedTypeFeedLocation]);
                    }
                }
            }
        }


        /// <summary>
        /// Creates AnimalFeedSettings with default values
        /// </summary>
        public AnimalFeedSettings() : this(-1, true, 0, 0, 100, new Dictionary<Tuple<FeedingLocationCategory, com.obrovan.agri.services.feed.FeedType>, int>())
        {
            
        }

        /// <summary>
        /// The parameterless constructor forwards here with animal ID -1, enabled, no skipped
        /// meals, zero offset, 100 percent and an empty table.
        /// </summary>
        public AnimalFeedSettings( int animalId, bool enabled, int mealsToSkip, int offsetFeedingCurve, int feedingPercentage,
            Dictionary<Tuple<FeedingLocationCategory, com.obrovan.agri.services.feed.FeedType>, int> fixedAmounts )
        {
            AnimalId = animalId;
            IsEnabled = enabled;
            MealsToSkip = mealsToSkip;
            OffsetFeedingCurve = offsetFeedingCurve;
            FeedingPercentage = feedingPercentage;
            FixedAmounts = fixedAmounts;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this == obj)
                return true;
            // Exact type match, so a subclass instance never equals an AnimalFeedSettings.
            if (obj.GetType() != typeof(AnimalFeedSettings))
                return false;

            var animalFeedSettings = (AnimalFeedSettings)obj;
            var result = AnimalId == animalFeedSettings.AnimalId &&
                IsEnabled == animalFeedSettings.IsEnabled &&
                MealsToSkip == animalFeedSettings.MealsToSkip &&
                OffsetFeedingCurve == animalFeedSettings.OffsetFeedingCurve &&
                FeedingPercentage == animalFeedSettings.FeedingPercentage;
                
            if(result)
            {
                // The same dictionary instance on both sides counts as equal without walking it.
                if (FixedAmounts == animalFeedSettings.FixedAmounts) return true;
                if (FixedAmounts.Count != animalFeedSettings.FixedAmounts.Count) return false;
                foreach (var feedTypeFeedLocation in FixedAmounts.Keys)
                {
                    // Every key's presence is checked before any value is read, so the indexer
                    // below cannot throw for a missing key; with equal counts this also proves
                    // both tables hold the same key set.
                    if (!animalFeedSettings.FixedAmounts.ContainsKey(feedTypeFeedLocation)) return false;
                }
                foreach (var feedTypeFeedLocation in FixedAmounts.Keys)
                {                    
                    if (FixedAmounts[feedTypeFeedLocation] != animalFeedSettings.FixedAmounts[feedTypeFeedLocation]) return false;
                }
            }
            return result;

        }

        public override int GetHashCode()
        {
            return AnimalId.GetHashCode() ^ IsEnabled.GetHashCode() ^ MealsToSkip.GetHashCode()
                   ^ OffsetFeedingCurve.GetHashCode() ^ FeedingPercentage.GetHashCode() ^ FixedAmounts.Count.GetHashCode();
        }

        public override string ToString()
        {
            var fixedAmountsStr = "";
            foreach (var keyValuePair in FixedAmounts)
            {
                fixedAmountsStr += (keyValuePair.Key + ":" + keyValuePair.Value + ";");
            }
            // Drops the trailing semicolon, so for entries worth 5 and 3 the text "A:5;B:3;"
            // becomes "A:5;B:3"; an empty table skips this and stays empty.
            if (fixedAmountsStr.Length > 0)
                fixedAmountsStr = fixedAmountsStr.Substring(0, fixedAmountsStr.Length - 1);
            return string.Format("[AnimalFeedSettings: animalId={0}, enabled={1}, mealsToSkip={2}, offsetFeedingCurve={3}, feedingPercentage={4}, fixedAmounts={5}]", AnimalId, IsEnabled, MealsToSkip, OffsetFeedingCurve, FeedingPercentage, fixedAmountsStr);
        }
    }
}
