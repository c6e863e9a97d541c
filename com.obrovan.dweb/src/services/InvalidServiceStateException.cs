/*
 * An exception with no members of its own, converted to JSON by
 * InvalidServiceStateExceptionConverter.
 */
using com.obrovan.dweb.io;
using com.obrovan.dweb.Serializer.Services;
using Newtonsoft.Json;

namespace com.obrovan.dweb.services
{
    [JsonConverter(typeof(InvalidServiceStateExceptionConverter))]
    public class InvalidServiceStateException : AbstractServerDataException
    {
    }
}
