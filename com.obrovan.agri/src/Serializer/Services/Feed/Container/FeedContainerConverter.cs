/*
 * Maps a feed container to and from a flat JSON object, as version 1 of its layout; ReadJson uses
 * the same keys that WriteJson writes.
 */
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.services.feed.container;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Feed.Container
{
	internal class FeedContainerConverter : BaseJsonConverter<FeedContainer>
	{
		private const string Id = "id";
		private const string Name = "name";
		/// <summary>
		/// The key is feedtype_id, without the underscore that the feed-administration converters
		/// use in feed_type_id.
		/// </summary>
		private const string FeedTypeId = "feedtype_id";
		private const string StockLevel = "stock_level";
		private const string LowStockLevel = "low_stock_level";

		protected override short Version()
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref FeedContainer value, JsonSerializer serializer) 
		{
		    o.Add(Id, value.ID);
		    o.Add(Name, value.Name);
			o.Add(FeedTypeId, value.FeedTypeID);
		    // Wire names differ from the property names here: CurrentContent is stored as
		    // stock_level and ContentWarningLevel as low_stock_level.
		    o.Add(StockLevel, value.CurrentContent);
			o.Add(LowStockLevel, value.ContentWarningLevel);
		}

		protected override FeedContainer ReadJson(ref JObject data, short version, JsonSerializer serializer) 
		{
			// All five keys must be present; a missing key makes the indexer return null, and
			// ToObject then throws.
			return new FeedContainer
			{
				ID = data[Id].ToObject<int>(),
				Name = data[Name].ToObject<string>(),
				FeedTypeID = data[FeedTypeId].ToObject<int>(),
				CurrentContent = data[StockLevel].ToObject<int>(),
				ContentWarningLevel = data[LowStockLevel].ToObject<int>(),
			};
		}
	}
}
