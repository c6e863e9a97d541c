/*
 * Maps a PeriodActivity to JSON (format version 1) and back. The per-period values are spread over
 * numbered keys "p_0", "p_1" and so on, up to the length of the Activity array. The pointer,
 * multiplier and UTC timestamp are stored next to them.
 */
using com.obrovan.agri.activity;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity
{
    class PeriodActivityConverter : BaseJsonConverter<PeriodActivity>
    {
        private const string Id = "id";
        private const string A = "a";
        private const string B = "b";
        private const string P = "p_";
        private const string Pointer = "pp";
        private const string Timestamp = "ts";
        private const string Multiplier = "m";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref PeriodActivity value, JsonSerializer serializer)
        {
            o.Add(Id, value.AnimalID);
            o.Add(A, value.ActivityA);
            o.Add(B, value.ActivityB);
            var ps = value.Activity;
            for (var index = 0; index < ps.Length; index++)
            {
                // Each array element gets its own key made from the prefix and the index, so a
                // three-element array writes p_0, p_1 and p_2.
                o.Add($"{P}{index}", ps[index]);
            }
            o.Add(Pointer, value.PeriodPointer);
            o.Add(Timestamp, value.TimeStamp.ToUniversalTime());
            o.Add(Multiplier, value.Multiplier);
        }

        protected override PeriodActivity ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var value = new PeriodActivity
            {
                AnimalID = data[Id].ToObject<int>(),
                ActivityA = data[A].ToObject<short>(),
                ActivityB = data[B].ToObject<short>(),
                PeriodPointer = data[Pointer].ToObject<byte>(),
                TimeStamp = data[Timestamp].ToObject<System.DateTime>().ToLocalTime(),
                Multiplier = data[Multiplier].ToObject<byte>()
            };
            // The reader fills the array that the new PeriodActivity already holds, in place. Its
            // length decides how many numbered keys are read, and any extra keys in the JSON are
            // ignored.
            var ps = value.Activity;
            for (var index = 0; index < ps.Length; index++)
            {
                // A missing numbered key gives a null token. The null-conditional and ?? operators
                // turn that into 0 instead of throwing.
                ps[index] = data[$"{P}{index}"]?.ToObject<short>() ?? 0;
            }
            return value;
        }
    }
}
