/*
 * Wraps one string that cannot change after construction; the parameterless constructor gives
 * null. ExternalizableStringConverter handles its JSON form.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(ExternalizableStringConverter))]
    public class ExternalizableString
    {
        public ExternalizableString() : this(null)
        {
        }

        public ExternalizableString(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
