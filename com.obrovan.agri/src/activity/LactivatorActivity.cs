/*
 * Holds one lactivator activity record for an animal: its type, the period time and number, a
 * counter, an X factor with an optional group correction, an attention level and a group id.
 * Newtonsoft.Json goes through LactivatorActivityConverter, and every property setter is internal.
 * EqualsIgnoreTimestamp provides a field-by-field comparison.
 */
namespace com.obrovan.agri.activity
{
	using com.obrovan.agri.Serializer.Activity;
	using com.obrovan.dweb.io;
	using Newtonsoft.Json;
	using System;

    [Serializable]
	[JsonConverter(typeof(LactivatorActivityConverter))]
	public class LactivatorActivity : AbstractServerDataObject, Activity, global::com.obrovan.dweb.io.DWebExternalizable
	{
		private int m_animalid;
		/// <summary>
		/// Starts at UNKNOWN, the enum's zero value.
		/// </summary>
		private LactivatorActivityTypes m_type = LactivatorActivityTypes.UNKNOWN;
		private DateTime? m_periodDateTime = new DateTime(1970, 01, 01);
		private Int16 m_periodNo;
		private int m_counterValue;
		private float m_Xfactor;
		private Int16 m_attention;
		private int m_groupId;
		private float? m_XFactorGroupCorrection;

		#region Properties
		public int AnimalID { get { return m_animalid; } internal set { m_animalid = value; } }
		public LactivatorActivityTypes LactivatorType { get { return m_type; } internal set { m_type = value; } }
		public DateTime? PeriodDateTime { get { return m_periodDateTime; } internal set { m_periodDateTime = value; } }
		public Int16 PeriodNumber { get { return m_periodNo; } internal set { m_periodNo = value; } }
		public int CounterValue { get { return m_counterValue; } internal set { m_counterValue = value; } }
		public float XFactor { get { return m_Xfactor; } internal set { m_Xfactor = value; } }
		public Int16 Attention { get { return m_attention; } internal set { m_attention = value; } }
		public int GroupId { get { return m_groupId; } internal set { m_groupId = value; } }
		public float? XFactorGroupCorrection { get { return m_XFactorGroupCorrection; } internal set { m_XFactorGroupCorrection = value; } }

		#endregion

		#region Helper Functions
		/// <summary>
		/// Compares every field except LactivatorType, so two records of different types can still
		/// match. PeriodDateTime is part of the comparison despite the method's name. XFactor is
		/// compared exactly with ==, so 1.0f and 0.99999f do not match.
		/// </summary>
		public Boolean EqualsIgnoreTimestamp(Object obj)
		{
			if (obj is LactivatorActivity)
			{
				LactivatorActivity other = (LactivatorActivity)obj;
				if (m_animalid == other.m_animalid)
					if (m_periodDateTime.Equals(other.PeriodDateTime) || m_periodDateTime == other.PeriodDateTime)
						if (m_periodNo == other.PeriodNumber)
							if (m_counterValue == other.CounterValue)
								if (m_Xfactor == other.XFactor)
									if (m_attention == other.Attention)
										if (m_groupId == other.GroupId)
											if (m_XFactorGroupCorrection.Equals(other.XFactorGroupCorrection) || m_XFactorGroupCorrection == other.XFactorGroupCorrection)
												return true;
				return false;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

	}
}
