/*
 * Wraps Json.NET conversion in an envelope. Writing starts a JSON object with ob_version and
 * ob_type entries and lets the subclass add its own members. Reading loads the object, compares
 * its ob_type with the expected name and hands the subclass the data together with its stored
 * version. Subclasses implement only Version and the JObject-level WriteJson and ReadJson.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;

namespace com.obrovan.dweb.Contracts.Serializer
{
    public abstract class BaseJsonConverter<T> : CustomJsonConverter<T> where T : class
    {
        private const String AttrType = "ob_type";
        private const String AttrVersion = "ob_version";

        protected sealed override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
        {
            var o = new JObject {
                { AttrVersion, Version() },
                { AttrType, Type() }
            };

            WriteJson(ref o, ref value, serializer);

            o.WriteTo(writer);
        }

        protected sealed override T ReadJson(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            var data = JObject.Load(reader);
            string inType = GetJsonObType(data);
            // A subclass can turn this check off by returning false from CheckObType, and then any
            // ob_type is accepted.
            if (CheckObType() && inType != Type())
            {
                throw new SerializationException (string.Format ("The received object type ({0}) does not correspond with expected type ({1} (with given object {2})!", inType, Type (), objectType.Name));
            }

            // The stored version is passed on, so the subclass decides how to read each version's
            // layout.
            return ReadJson(ref data, GetJsonObVersion(data), serializer);
        }

        protected static string GetJsonObType (JObject data)
        {
            // The ob_type key must be present in the data.
            return data[AttrType].ToString();
        }

        private static short GetJsonObVersion(JObject data)
        {
            return data[AttrVersion].ToObject<short>();
        }

        protected abstract short Version();
        protected abstract void WriteJson(ref JObject o, ref T value, JsonSerializer serializer);
        protected abstract T ReadJson(ref JObject data, short version, JsonSerializer serializer);
        protected virtual bool CheckObType() { return true; }
        /// <summary>
        /// Defaults to the simple class name without namespace, e.g. EventTemplate for T =
        /// EventTemplate.
        /// </summary>
        protected virtual string Type() { return typeof(T).Name; }
    }
}
