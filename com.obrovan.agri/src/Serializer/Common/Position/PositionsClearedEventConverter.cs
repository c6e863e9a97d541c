/*
 * Reads a PositionsClearedEvent from JSON that names a behaviour and a host and gives a run of
 * cleared positions as a first position plus a count. This converter only reads; writing is
 * switched off.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.agri.common.position;
using com.obrovan.dweb.Contracts.Serializer;

namespace com.obrovan.agri.Serializer.Common.Position
{
	class PositionsClearedEventConverter : BaseJsonConverter<PositionsClearedEvent>
	{
		protected override short Version()
		{
			return 1;
		}

		#region Properties

		private const string NrOfPositions = "nr_of_positions";
		private const string FirstPosition = "first_position";
		private const string Host = "host";
		private const string Name = "name";
		#endregion

		#region Reader/writer
		/// <summary>
		/// Returning false makes Json.NET skip this converter when serializing, so the throwing
		/// WriteJson below is never reached that way.
		/// </summary>
		public override bool CanWrite
		{
			get { return false; }
		}

		protected override void WriteJson(ref JObject o, ref PositionsClearedEvent value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		protected override PositionsClearedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// For example, first_position 3 with nr_of_positions 4 describes positions 3 to 6.
			// Both values must be numeric, not null.
			return new PositionsClearedEvent()
			{
				BehaviourName = data[Name].ToObject<string>(),
				HostName = data[Host].ToObject<com.obrovan.dweb.util.HostName>(),
				StartPosition = data[FirstPosition].ToObject<int>(),
				NoOfPositions = data[NrOfPositions].ToObject<int>()
			};
		}
		#endregion
	}
}
