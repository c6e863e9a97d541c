/*
 * Serializes Location objects as version 3 JSON with nine fields, and writes the location type by
 * its enum name.
 */
using com.obrovan.agri.services.routing;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Routing
{
	class LocationConverter : BaseJsonConverter<Location>
	{
		protected override short Version()
		{
			return 3;
		}

		#region Properties

		private const string Name = "name";
		private const string Id = "id";
		private const string Number = "number";
		private const string Capacity = "capacity";
		private const string Parent = "parent_id";
		private const string Color = "color";
		private const string IsGuarded = "is_guarded";
		private const string LocationType = "location_type";
		private const string Tag = "tag";

		#endregion

		#region Reader/writer
		/// <summary>
		/// Key names here must stay identical to those read below. The order of the keys only
		/// affects the output layout.
		/// </summary>
		protected override void WriteJson(ref JObject o, ref Location value, JsonSerializer serializer)
		{
			// The StringEnumConverter lets the LocationType line below produce a name such as
			// "Foo" instead of its number. It is added to the passed-in serializer's list on every
			// call and stays there after this method returns.
			serializer.Converters.Add(new StringEnumConverter());

			o.Add(Name, value.Name);
			o.Add(Id, value.LocationID);
			o.Add(Number, value.Number);
			o.Add(Capacity, value.Capacity);
			o.Add(Parent, value.ParentLocationID);
			o.Add(Color, value.Color);
			o.Add(IsGuarded, value.IsGuarded);
			o.Add(LocationType, JToken.FromObject(value.LocationType, serializer));
			o.Add(Tag, value.Tag);
		}

		/// <summary>
		/// The version argument is ignored, so every field must be present in any stored version.
		/// Json.NET reads the enum from either its name or its number.
		/// </summary>
		protected override Location ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return new Location()
			{
				Name = data[Name].ToObject<string>(),
				LocationID = data[Id].ToObject<int>(),
				Number = data[Number].ToObject<int>(),
				Capacity = data[Capacity].ToObject<int>(),
				ParentLocationID = data[Parent].ToObject<int>(),
				Color = data[Color].ToObject<int>(),
				IsGuarded = data[IsGuarded].ToObject<bool>(),
				LocationType = data[LocationType].ToObject<LocationType>(),
				Tag = data[Tag].ToObject<string>()
			};
		}
		#endregion
	}
}
