/*
 * Holds an animal's activity counters for fourteen fixed periods, plus two totals, ActivityA and
 * ActivityB, and a period pointer and timestamp for the latest reading. GetActivityPeriod turns an
 * index counted back from that pointer into a PeriodActivityItem. The item has a wrapped period
 * number, a time stepped back two hours per index, and the stored counter. SetActivityPeriod
 * writes a counter by zero-based slot. Equals adds a timestamp check to EqualsIgnoreTimestamp.
 */
namespace com.obrovan.agri.activity
{
	using com.obrovan.agri.Serializer.Activity;
	using com.obrovan.dweb.io;
	using Newtonsoft.Json;
	using System;
	using System.Linq;

	/// <summary>
	/// A plain result holder filled by GetActivityPeriod; it carries no behavior.
	/// </summary>
	public class PeriodActivityItem
	{
		public Int16 PeriodNo;
		public DateTime TimeStamp;
		public DateTime PeriodTime;
		public Int16 PeriodCounter;
	}

    [Serializable]
	[JsonConverter(typeof(PeriodActivityConverter))]
	public class PeriodActivity : AbstractServerDataObject, Activity, global::com.obrovan.dweb.io.DWebExternalizable
	{
		private const Int16 NUMBER_OF_PERIODS = 14;
		private int m_animalid;
		private Int16 m_activityA;
		private Int16 m_activityB;
		private Byte m_periodPointer;
		private DateTime m_timestamp = new DateTime(1970, 01, 01);
		private Int16[] m_activity = new Int16[NUMBER_OF_PERIODS];
		private Byte m_multiplier;

		internal Int16[] Activity
		{
			get
			{
				return m_activity;
			}
			set
			{
				m_activity = value;
			}
		}
		internal Byte Multiplier
		{
			get
			{
				return m_multiplier;
			}
			set
			{
				m_multiplier = value;
			}
		}

		public int AnimalID { get { return m_animalid; } set { m_animalid = value; } }
		public Int16 ActivityA { get { return m_activityA; } set { m_activityA = value; } }
		public Int16 ActivityB { get { return m_activityB; } set { m_activityB = value; } }

		public PeriodActivityItem GetActivityPeriod(Int32 iPeriodIndex)
		{
			// The index is one-based here (1 to 14); out-of-range input returns null rather than
			// throwing.
			if (iPeriodIndex < 1 || iPeriodIndex > NUMBER_OF_PERIODS) return null;

			// Counts back from PeriodPointer and wraps in steps of 12, not 14. With pointer 3 and
			// index 5: 3 - 5 + 1 = -1, which becomes 11 after one wrap.
			Int32 periodNo = this.PeriodPointer - iPeriodIndex + 1;
			while (periodNo <= 0)
			{
				periodNo += NUMBER_OF_PERIODS - 2;
			}

			// Each index steps back two hours from TimeStamp, so index 3 lands six hours earlier.
			DateTime time = this.TimeStamp.AddHours(-(iPeriodIndex * 2));
			// When the two totals add up to the first counter, the period time moves one hour
			// later.
			if (this.ActivityA + this.ActivityB == m_activity[0])
			{
				time = time.AddHours(1.0D); // UITA Mantis #2376
			}

			PeriodActivityItem result = new PeriodActivityItem();
			result.PeriodNo = (Int16)periodNo;
			result.TimeStamp = this.TimeStamp;
			result.PeriodTime = time;
			// Counter slots are read zero-based, so index 1 reads m_activity[0] and index 14 reads
			// m_activity[13].
			result.PeriodCounter = m_activity[iPeriodIndex - 1];

			return result;
		}

		public void SetActivityPeriod(Int32 iPeriodIndex, Int16 sValue)
		{
			// Unlike GetActivityPeriod, the slot here is zero-based, 0 to 13; out-of-range slots
			// are ignored without an error.
			if (iPeriodIndex < 0 || iPeriodIndex >= NUMBER_OF_PERIODS)
				return;
			m_activity[iPeriodIndex] = sValue;
		}

		public Byte PeriodPointer { get { return m_periodPointer; } set { m_periodPointer = value; } }
		public DateTime TimeStamp { get { return m_timestamp; } set { m_timestamp = value; } }

		#region Helper Functions
		public Boolean EqualsIgnoreTimestamp(Object obj)
		{
			if (obj is PeriodActivity)
			{
				PeriodActivity other = (PeriodActivity)obj;
				if (m_animalid == other.m_animalid)
					if (m_activityA == other.ActivityA)
						if (m_activityB == other.ActivityB)
							if (m_activity == null ? other.m_activity == null : other.m_activity != null && m_activity.SequenceEqual(other.m_activity))
								if (m_periodPointer == other.PeriodPointer)
									return true;
				return false;
			}

			return false;
		}

		public override Boolean Equals(Object obj)
		{
			if (obj is PeriodActivity)
			{
				PeriodActivity other = (PeriodActivity)obj;
				// Compares the timestamp first, then everything EqualsIgnoreTimestamp checks; the
				// counter arrays are compared element by element, not by reference.
				return m_timestamp.Equals(other.TimeStamp) && EqualsIgnoreTimestamp(other);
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
