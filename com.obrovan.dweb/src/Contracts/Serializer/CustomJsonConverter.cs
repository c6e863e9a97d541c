/*
 * Adapts Json.NET's untyped JsonConverter to typed WriteJson and ReadJson overloads for T. The
 * public overrides cast the value or dispatch on the current token, and CanConvert accepts T and
 * any type assignable to it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.obrovan.dweb.Contracts.Serializer
{
    public abstract class CustomJsonConverter<T> : JsonConverter
    {
        protected abstract void WriteJson(JsonWriter writer, T value, JsonSerializer serializer);
        protected abstract T ReadJson(JsonReader reader, Type objectType, JsonSerializer serializer);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            WriteJson(writer, (T)value, serializer);
        }

        public override Object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Object ret = null;

            // Only objects and arrays are handled; any other current token, such as null or a bare
            // number, yields null.
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    ret = ReadJson(reader, objectType, serializer);
                    break;

                // Array elements are collected from the reader's Value one token at a time until
                // EndArray, so [1,"a"] becomes an object[] holding a long 1 and the string a.
                case JsonToken.StartArray:
                    reader.Read();
                    var values = new List<Object>();
                    while (reader.TokenType != JsonToken.EndArray)
                    {
                        values.Add(reader.Value);
                        reader.Read();
                    }

                    ret = values.ToArray();
                    break;
            }
            return ret;
        }

        public override bool CanConvert(Type objectType)
        {
            return (typeof(T).IsAssignableFrom(objectType));
        }
    }
}
