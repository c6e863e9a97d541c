/*
 * Maps an animal's feed settings to and from JSON, as version 1 of its layout. The scalar settings
 * go under flat keys. The fixed-amounts dictionary is keyed by a pair of location category and
 * feed type, and a JSON property name can only hold a string, so it is written as an array of
 * key/value objects. ReadJson rebuilds the dictionary from that array before it fills in the other
 * properties.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.animalfeedsettings;
using com.obrovan.agri.services.feed;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Feeding.AnimalFeedSettings
{
    public class AnimalFeedSettingsConverter : BaseJsonConverter<com.obrovan.agri.feeding.animalfeedsettings.AnimalFeedSettings>
    {
        private const string AnimalId = "animal_id";
        private const string Enabled = "enabled";
        private const string MealsToSkip = "meals_to_skip";
        private const string OffsetFeedingCurve = "offset_feeding_curve";
        private const string FeedingPercentage = "feeding_percentage";
        private const string FixedAmounts = "fixed_amounts";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref com.obrovan.agri.feeding.animalfeedsettings.AnimalFeedSettings value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalId);
            o.Add(Enabled, value.IsEnabled);
            o.Add(MealsToSkip, value.MealsToSkip);
            o.Add(OffsetFeedingCurve, value.OffsetFeedingCurve);
            o.Add(FeedingPercentage, value.FeedingPercentage);

            // Adds a StringEnumConverter to the serializer that was passed in, so the category
            // below, which is written through that serializer, comes out as its enum name rather
            // than a number.
            serializer.Converters.Add(new StringEnumConverter());

            var fixedAmounts = new JArray();

            // FixedAmounts must not be null here; an empty dictionary writes an empty array.
            foreach (var fixedAmount in value.FixedAmounts)
            {
                // Each entry becomes
                // {"value":{"amount":n},"key":{"category":...,"feed_type":{...}}}, so an amount of
                // 500 is written as {"amount":500}; feed_type uses JObject.FromObject without the
                // passed serializer, so it is written with default settings.
                fixedAmounts.Add(new JObject
                {
                    {"value", new JObject
                    {
                        {"amount", fixedAmount.Value },
                    } },
                    {"key", new JObject
                    {
                        {"category", JToken.FromObject(fixedAmount.Key.Item1, serializer)},
                        {"feed_type", JObject.FromObject(fixedAmount.Key.Item2) },
                    } },
                });
            }

            o.Add(FixedAmounts, fixedAmounts);
        }

        protected override com.obrovan.agri.feeding.animalfeedsettings.AnimalFeedSettings ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var fixedAmounts = new Dictionary<Tuple<FeedingLocationCategory, FeedType>, int>();

            // The fixed_amounts array must be present; otherwise the cast yields null and the
            // Children call throws.
            foreach (var fixedAmountsChild in ((JArray)data[FixedAmounts]).Children())
            {
                // Category and feed type are rebuilt with ToObject and paired as the dictionary
                // key; two entries whose keys compare equal make Add throw.
                fixedAmounts.Add(new Tuple<FeedingLocationCategory, FeedType>(
                        fixedAmountsChild["key"]["category"].ToObject<FeedingLocationCategory>(),
                        fixedAmountsChild["key"]["feed_type"].ToObject<FeedType>()),
                        fixedAmountsChild["value"]["amount"].ToObject<int>());
            }

            return new com.obrovan.agri.feeding.animalfeedsettings.AnimalFeedSettings
            {
                AnimalId = data[AnimalId].ToObject<int>(),
                IsEnabled = data[Enabled].ToObject<bool>(),
                MealsToSkip = data[MealsToSkip].ToObject<int>(),
                OffsetFeedingCurve = data[OffsetFeedingCurve].ToObject<int>(),
                FeedingPercentage = data[FeedingPercentage].ToObject<int>(),
                FixedAmounts = fixedAmounts
            };
        }
    }
}
