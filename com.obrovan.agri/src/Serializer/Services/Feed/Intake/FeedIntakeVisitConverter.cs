/*
 * Extends the generic visit converter with a feed type number and an amount. The base writes or
 * reads the shared visit fields first, and then this class adds its own two keys.
 */
using com.obrovan.agri.Serializer.Services.Visit;
using com.obrovan.agri.services.feed.intake;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Feed.Intake
{
	internal class FeedIntakeVisitConverter : VisitConverter<FeedIntakeVisit>
	{
		private const string FeedType = "feedtype";
		private const string Amount = "amount";

		protected override void WriteJson(ref JObject o, ref FeedIntakeVisit value, JsonSerializer serializer)
		{
			base.WriteJson(ref o, ref value, serializer);
			// JObject.Add throws if a property with the same name already exists, so these two
			// keys must differ from any key the base wrote.
			o.Add(FeedType, value.FeedType);
			o.Add(Amount, value.Amount);
		}

		protected override FeedIntakeVisit ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			var serializedVisit = base.ReadJson(ref data, version, serializer);
			serializedVisit.FeedType = data[FeedType].ToObject<int>();
			serializedVisit.Amount = data[Amount].ToObject<int>();
			return serializedVisit;
		}
	}
}
