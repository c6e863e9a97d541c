/*
 * Maps a feed plan's id, number and name to and from a JSON object, as version 1 of its layout,
 * and builds the plan through its constructor on read.
 */
using com.obrovan.agri.Contracts.Serializer;
using com.obrovan.agri.feeding.plan;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Feeding.Plan
{
	internal class FeedPlanConverter : BaseJsonConverter<FeedPlan>
	{
		private const string Id = "id";
		private const string Number = "number";
		private const string Name = "name";

		protected override short Version() 
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref FeedPlan value, JsonSerializer serializer) 
		{
			o.Add(Id, value.Id);
			o.Add(Number, value.Number);
			o.Add(Name, value.Name);
		}

		protected override FeedPlan ReadJson(ref JObject data, short version, JsonSerializer serializer) 
		{
			// The constructor takes id, number and name in that order; each key must exist, or
			// ToObject is called on a null token and throws.
			return new FeedPlan(data[Id].ToObject<int>(),
				data[Number].ToObject<int>(),
				data[Name].ToObject<string>());
		}
	}
}
