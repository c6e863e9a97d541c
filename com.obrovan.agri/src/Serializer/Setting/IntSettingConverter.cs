/*
 * Writes an IntSetting as two integers, level and value, and reads them back the same way.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.agri.setting;
using com.obrovan.dweb.Contracts.Serializer;

namespace com.obrovan.agri.Serializer.Setting
{
	class IntSettingConverter : BaseJsonConverter<IntSetting>
	{
		protected override short Version()
		{
			return 1;
		}

		#region Properties

		private const string Level = "level";
		private const string Value = "value";
		#endregion

		#region Reader/writer
		protected override void WriteJson(ref JObject o, ref IntSetting value, JsonSerializer serializer)
		{
			o.Add(Level, value.Level);
			o.Add(Value, value.Value);
		}

		protected override IntSetting ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// Both keys must hold integers. A missing or null entry makes the conversion throw.
			return new IntSetting() { Level = data[Level].ToObject<int>(), Value = data[Value].ToObject<int>() };
		}
		#endregion
	}
}
