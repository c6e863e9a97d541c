/*
 * Keeps an ExternalizableString as its Value string under the key str, format version 1, and
 * recreates it through its constructor.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class ExternalizableStringConverter : BaseJsonConverter<ExternalizableString>
    {
        private const string String = "str";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref ExternalizableString value, JsonSerializer serializer)
        {
            o.Add(String, value.Value);
        }

        protected override ExternalizableString ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // A JSON null str hands a null string to the constructor. A missing key throws on its
            // null token.
            return new ExternalizableString(data[String].ToObject<string>());
        }
    }
}
