/*
 * A server data object holding an integer value together with a level, serialized through
 * IntSettingConverter.
 */
using System;
using Newtonsoft.Json;
using com.obrovan.dweb.io;
using com.obrovan.agri.Serializer.Setting;

namespace com.obrovan.agri.setting
{
	[Serializable]
	[JsonConverter(typeof(IntSettingConverter))]
	public class IntSetting : AbstractServerDataObject
	{
		#region Constructors

		#endregion


		#region Properties
		public int Level
		{
			get { return m_level; }
			set { m_level = value; }
		}

		public int Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Two settings are equal when both level and value match. A null or non-IntSetting
		/// argument returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is IntSetting))
				return false;

			IntSetting setting = (IntSetting)obj;

			return setting.Level == m_level && setting.Value == m_value;
		}

		/// <summary>
		/// Level and value are left out of the hash, and all hashing is left to the base class.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region Members

		private int m_level;
		private int m_value;
		#endregion
	}
}
