/*
 * Maps one animal's feed totals for one feed type and day to and from a flat JSON object, as
 * version 1 of its layout. The location category is written as an integer and the day start as UTC
 * or null. Group, location and the four totals are written as plain ints, and ReadJson reverses
 * each step using the same keys.
 */
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.feeding;
using com.obrovan.agri.feeding.administration;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Feeding.Administration
{
    internal class FeedDayTotalsConverter : BaseJsonConverter<FeedDayTotals>
    {
        private const string AnimalId = "animal_id";
        private const string FeedTypeId = "feed_type_id";
        private const string FeedingLocationCategoryAttr = "feeding_location_category";
        private const string FeedDayStart = "feed_day_start";
        private const string GroupId = "group_id";
        private const string LocationId = "location_id";
        private const string FeedTotal = "feed_total";
        private const string FeedTotalFed = "feed_total_fed";
        private const string FeedTotalSkipped = "feed_total_skipped";
        private const string FeedTotalCurve = "feed_total_curve";

        /// <summary>
        /// Version 1; ReadJson does not use the version argument it is passed.
        /// </summary>
        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref FeedDayTotals value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalId);
            o.Add(FeedTypeId, value.FeedTypeId);
            // Written as the enum's integer value and read back into the enum with ToObject.
            o.Add(FeedingLocationCategoryAttr, (int)value.FeedingLocationCategory);
            // A null day start is written as null; any other value is converted to UTC first.
            o.Add(FeedDayStart, value.FeedDayStart?.ToUniversalTime());
            o.Add(GroupId, value.GroupId);
            o.Add(LocationId, value.LocationId);
            o.Add(FeedTotal, value.FeedTotal);
            o.Add(FeedTotalFed, value.FeedTotalFed);
            o.Add(FeedTotalSkipped, value.FeedTotalSkipped);
            o.Add(FeedTotalCurve, value.FeedTotalCurve);
        }

        protected override FeedDayTotals ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Each key must be present; the indexer gives null for a missing key, and the ToObject
            // call that follows throws.
            var feedDayTotals = new FeedDayTotals
            {
                AnimalId = data[AnimalId].ToObject<int>(),
                FeedTypeId = data[FeedTypeId].ToObject<int>(),
                FeedingLocationCategory = data[FeedingLocationCategoryAttr].ToObject<FeedingLocationCategory>()
            };
            // Converted back with ToLocalTime, so the day start is shown at the reading machine's
            // UTC offset, not the writer's.
            feedDayTotals.FeedDayStart = data[FeedDayStart].ToObject<System.DateTime?>()?.ToLocalTime();
            feedDayTotals.GroupId = data[GroupId].ToObject<int>();
            feedDayTotals.LocationId = data[LocationId].ToObject<int>();
            feedDayTotals.FeedTotal = data[FeedTotal].ToObject<int>();
            feedDayTotals.FeedTotalFed = data[FeedTotalFed].ToObject<int>();
            feedDayTotals.FeedTotalSkipped = data[FeedTotalSkipped].ToObject<int>();
            feedDayTotals.FeedTotalCurve = data[FeedTotalCurve].ToObject<int>();
            return feedDayTotals;
        }
    }
}
