/*
 * Extends the shared animal layout for horses with one extra key holding the back gate state as an
 * int.
 */
using com.obrovan.agri.Serializer.Services.Livestock;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#pragma warning disable 1591
#pragma warning disable 1573

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    internal class HorseConverter : AnimalConverter<services.livestock.Horse>
    {
        const string State = "backgate_state";

        protected override short ExtendedVersion()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref services.livestock.Horse value, JsonSerializer serializer)
        {
            // Base fields are written first, then the state key is appended.
            base.WriteJson(ref o, ref value, serializer);
            o.Add(State, (int)value.State);
        }

        protected override services.livestock.Horse ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var h = base.ReadJson(ref data, version, serializer);
            // State is read for every version after the base fields, so horse data without
            // backgate_state fails to read.
            h.State = data[State].ToObject<services.livestock.Horse.BackgateState>();

            return h;
        }
    }
}
