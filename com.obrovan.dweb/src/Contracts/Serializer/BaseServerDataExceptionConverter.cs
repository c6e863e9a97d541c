/*
 * Serialises exceptions derived from AbstractServerDataException as the base envelope plus one
 * message member. Reading rebuilds the exception by creating a fresh instance and setting its
 * message.
 */
using com.obrovan.dweb.io;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Contracts.Serializer
{
    internal abstract class BaseServerDataExceptionConverter<T> : BaseJsonConverter<T> where T : AbstractServerDataException, new()
    {
        private const string AttrMessage = "message";

        protected override void WriteJson(ref JObject o, ref T value, Newtonsoft.Json.JsonSerializer serializer)
        {
            o.Add(AttrMessage, value.Message);
        }

        protected override T ReadJson(ref JObject data, short version, Newtonsoft.Json.JsonSerializer serializer)
        {
            // The new() constraint lets this create the instance through its parameterless
            // constructor before the message is assigned.
            var value = new T();
            value.Message = data[AttrMessage].ToObject<string>();
            return value;
        }
    }
}
