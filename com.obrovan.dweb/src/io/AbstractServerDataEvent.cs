/*
 * Base type for events polled from the server. Json.NET deserializes it through
 * AbstractServerDataEventConverter when EventManagerProxy reads a poll response.
 */
using com.obrovan.dweb.Serializer.Io;
using Newtonsoft.Json;

namespace com.obrovan.dweb.io
{
	[JsonConverter(typeof(AbstractServerDataEventConverter))]
	public abstract class AbstractServerDataEvent : JSONEvent, DWebExternalizable
	{
	}
}
