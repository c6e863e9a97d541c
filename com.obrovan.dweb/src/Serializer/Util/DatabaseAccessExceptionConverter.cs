/*
 * Extends the base exception serialization of DatabaseAccessException with an error code, a
 * consistency flag, an SQL error code and an SQL message, under format version 1.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Util
{
    internal class DatabaseAccessExceptionConverter : BaseServerDataExceptionConverter<DatabaseAccessException>
    {
        private const string ErrorCode = "error_code";
        private const string Consistency = "consistency";
        private const string SqlCode = "sql_code";
        private const string SqlMessage = "sql_message";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref DatabaseAccessException value, JsonSerializer serializer)
        {
            // Base fields are written first. JObject.Add throws on a duplicate name, so these four
            // keys must differ from any key the base adds.
            base.WriteJson(ref o, ref value, serializer);
            o.Add(ErrorCode, value.errorCode);
            o.Add(Consistency, value.consistencyException);
            o.Add(SqlCode, value.SQLErrorCode);
            o.Add(SqlMessage, value.SQLMessage);
        }

        protected override DatabaseAccessException ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // The base creates the exception and fills the common fields before the
            // database-specific ones are set. A missing key throws, while a JSON null sql_message
            // gives a null string.
            var ex = base.ReadJson(ref data, version, serializer);
            ex.consistencyException = data[Consistency].ToObject<bool>();
            ex.errorCode = data[ErrorCode].ToObject<int>();
            ex.SQLErrorCode = data[SqlCode].ToObject<int>();
            ex.SQLMessage = data[SqlMessage].ToObject<string>();
            return ex;
        }
    }
}
