/*
 * Stores a Responder as an object holding its string value under "number".
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Identifier
{
	class ResponderConverter : BaseJsonConverter<Responder>
	{
		protected override short Version()
		{
			return 1;
		}

		#region Properties

		/// <summary>
		/// Inside this class, Responder in an expression means this constant. In type positions,
		/// such as new Responder(...), it still names the identifier type.
		/// </summary>
		private const string Responder = "number";
		#endregion

		#region Reader/writer
		protected override void WriteJson(ref JObject o, ref Responder value, JsonSerializer serializer)
		{
			o.Add(Responder, value.Value);
		}

		protected override Responder ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			return new Responder(data[Responder].ToObject<string>());
		}
		#endregion
	}
}
