/*
 * Converts a FeedType to and from a flat JSON object with six keys and reports converter version
 * 3. WriteJson writes id, number, name and color as plain values and turns Unit and FeedCategory
 * into tokens with JToken.FromObject. ReadJson rebuilds the object from the same keys with
 * ToObject. ReadJson ignores the version it is given, so data of every version is read with these
 * same keys.
 */
using com.obrovan.agri.services.feed;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.unit;
using System;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Feed {
    class FeedTypeConverter : BaseJsonConverter<FeedType> {

        const string Id = "id";
        const string Number = "number";      
        const string Name = "name";
        const string Color = "color";
        const string Unit = "unit";
        const string FeedCategory = "category";

        protected override short Version () {
            return 3;
        }

        protected override void WriteJson (ref JObject o, ref FeedType value, Newtonsoft.Json.JsonSerializer serializer) {
            o.Add (Id, value.FeedTypeID);
            o.Add (Number, value.Number);
            o.Add (Name, value.Name);
            o.Add (Color, value.Color);
            // Unit and FeedCategory are written in the form the default JSON conversion gives
            // their types, and ReadJson reads them back with the matching ToObject calls.
            o.Add (Unit, JToken.FromObject (value.Unit));
            o.Add (FeedCategory, JToken.FromObject (value.FeedCategory));
        }

        /// <summary>
        /// Each of the six keys must be present, because every one is read without a null check.
        /// </summary>
        protected override FeedType ReadJson (ref JObject data, short version, Newtonsoft.Json.JsonSerializer serializer) {
            return new FeedType () {
                FeedTypeID = data[Id].ToObject<int> (),
                Number = data[Number].ToObject<int> (),
                Name = data[Name].ToObject<String> (),
                Color = data[Color].ToObject<int> (),
                Unit = data[Unit].ToObject<Weight>(),
                FeedCategory = data[FeedCategory].ToObject<FeedCategory>()
            };
        }
    }
}
