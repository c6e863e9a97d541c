/*
 * Holds an error code, a consistency flag, and an SQL error code and message;
 * DatabaseAccessExceptionConverter handles its JSON form.
 */
using com.obrovan.dweb.io;
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(DatabaseAccessExceptionConverter))]
    public class DatabaseAccessException : AbstractServerDataException
    {
        public int errorCode;
        public bool consistencyException;
        public int SQLErrorCode;
        public string SQLMessage;
    }
}
