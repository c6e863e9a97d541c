/*
 * Converts a PositionResponderUpdateEvent to and from a flat JSON object with the keys name, host,
 * position and responder. BaseJsonConverter calls WriteJson with an object to fill, and ReadJson
 * with the parsed object and its stored version. Host and responder are nested objects and are
 * written as JSON null when absent.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.agri.common.position;
using com.obrovan.dweb.Contracts.Serializer;

namespace com.obrovan.agri.Serializer.Common.Position
{
	class PositionResponderUpdateEventConverter : BaseJsonConverter<PositionResponderUpdateEvent>
	{
		protected override short Version()
		{
			return 1;
		}

		#region Properties

		private const string Position = "position";
		private const string Responder = "responder";
		private const string Host = "host";
		private const string Name = "name";
		#endregion

		#region Reader/writer
		protected override void WriteJson(ref JObject o, ref PositionResponderUpdateEvent value, JsonSerializer serializer)
		{
			o.Add(Name, value.BehaviourName);
			o.Add(Host, value.HostName == null ? null : JObject.FromObject(value.HostName));
			o.Add(Position, value.Position);
			o.Add(Responder, value.Identifier == null ? null : JObject.FromObject(value.Identifier));
		}

		protected override PositionResponderUpdateEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Every key must be present, because indexing a missing key gives null and the
			// ToObject call on it then throws. A JSON null host or responder reads back as null,
			// but a null position cannot become an int.
			return new PositionResponderUpdateEvent() { BehaviourName = data[Name].ToObject<string>(), HostName = data[Host].ToObject<com.obrovan.dweb.util.HostName>(), 
				Position = data[Position].ToObject<int>(), Identifier = data[Responder].ToObject<com.obrovan.agri.identifier.Responder>() };
		}
		#endregion
	}
}
