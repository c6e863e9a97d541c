/*
 * Writes a LocationChangedEvent as an action plus an optional nested location, and reads it back
 * by converting both tokens.
 */
using com.obrovan.agri.services.routing;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Routing
{
	class LocationChangedEventConverter : BaseJsonConverter<LocationChangedEvent>
	{
		protected override short Version()
		{
			return 1;
		}

		#region Properties

		private const string Action = "action";
		private const string Location = "location";

		#endregion

		#region Reader/writer
		protected override void WriteJson(ref JObject o, ref LocationChangedEvent value, JsonSerializer serializer)
		{
			// Action is converted with no null check, unlike Location on the next line.
			o.Add(Action, JObject.FromObject(value.Action));
			o.Add(Location, value.Location == null ? null : JObject.FromObject(value.Location));
		}

		protected override LocationChangedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// A JSON null location reads back as null. The action token must be present.
			return new LocationChangedEvent() { Action = data[Action].ToObject<LocationAction>(), Location = data[Location].ToObject<Location>() };
		}
		#endregion
	}
}
