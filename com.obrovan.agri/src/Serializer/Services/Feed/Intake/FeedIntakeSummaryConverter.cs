/*
 * Maps a feed intake summary to and from a flat JSON object, as version 1 of its layout; the
 * counts and the duration are ints, and the date travels in UTC.
 */
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.services.feed.intake;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Feed.Intake
{
	internal class FeedIntakeSummaryConverter : BaseJsonConverter<FeedIntakeSummary>
	{
		private const string Id = "id";
		private const string FeedTypeId = "feedtype_id";
		private const string Feed = "feed_consumed";
		private const string Visits = "visits";
		private const string Duration = "duration";
		private const string Date = "date";

		protected override short Version() 
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref FeedIntakeSummary value, JsonSerializer serializer) 
		{
		    o.Add(Id, value.ID);
			o.Add(FeedTypeId, value.FeedTypeID);
		    // FeedConsumed is written under feed_consumed and NoVisits under visits, and ReadJson
		    // maps them back the same way.
		    o.Add(Feed, value.FeedConsumed);
		    o.Add(Visits, value.NoVisits);
		    o.Add(Duration, value.Duration);
		    // Date is not nullable, so it is always converted; 10:00 local at UTC+2 becomes 08:00
		    // UTC.
		    o.Add(Date, value.Date.ToUniversalTime());
		}

		protected override FeedIntakeSummary ReadJson(ref JObject data, short version, JsonSerializer serializer) 
		{
			// Every key must exist; the date is returned to the reading machine's local time with
			// ToLocalTime.
			return new FeedIntakeSummary
			{
				ID = data[Id].ToObject<int>(),
				FeedTypeID = data[FeedTypeId].ToObject<int>(),
				FeedConsumed = data[Feed].ToObject<int>(),
				NoVisits = data[Visits].ToObject<int>(),
				Duration = data[Duration].ToObject<int>(),
				Date = data[Date].ToObject<System.DateTime>().ToLocalTime(),
			};
		}
	}
}
