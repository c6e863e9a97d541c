/*
 * Holds one animal's heat detection readings as a serializable data object: a visit count and
 * total visiting time, a reset timestamp, and previous and current values for Hrv, its rolling
 * average and an attention flag. Newtonsoft.Json goes through HeatdetectorConverter, and every
 * property setter is internal, so only this assembly fills the fields. Equality compares every
 * stored field, LastReset included, so Equals and EqualsIgnoreTimestamp return the same answer.
 */
namespace com.obrovan.agri.activity
{
	using com.obrovan.agri.Serializer.Activity;
	using com.obrovan.dweb.io;
	using Newtonsoft.Json;
	using System;

    [Serializable]
	[JsonConverter(typeof(HeatdetectorConverter))]
	public class Heatdetector : AbstractServerDataObject, Activity, global::com.obrovan.dweb.io.DWebExternalizable
	{
		private int m_animalID;
		/// <summary>
		/// Starts at a fixed non-null value rather than null, so two freshly built objects compare
		/// equal on this field; it can still be set to null later.
		/// </summary>
		private DateTime? m_lastReset = new DateTime(1970, 01, 01);

		private int m_numberOfVisits;

		private int m_prevHrv;
		private int m_currHrv;
		private int m_totalVisitingtime;
		private int m_prevRollAvgHrv;
		private int m_currRollAvgHrv;
		private bool m_prevAttention;
		private bool m_currAttention;

		/// <summary>
		/// Gets the animal ID
		/// </summary>
		public int AnimalID { get { return m_animalID; } internal set { m_animalID = value; } }

		/// <summary>
		/// Gets the timestamp of the last reset for the animal
		/// </summary>
		public  DateTime? LastReset { get { return m_lastReset; } internal set { m_lastReset = value; } }

		public   int NumberOfVisits { get { return m_numberOfVisits; } internal set { m_numberOfVisits = value; } }

		public int TotalVisitingTime { get { return m_totalVisitingtime; } internal set { m_totalVisitingtime = value; } }

		public int PreviousHrv { get { return m_prevHrv; } internal set { m_prevHrv = value; } }

		public int CurrentHrv { get { return m_currHrv; } internal set { m_currHrv = value; } }

		public int PreviousRollAvgHrv { get { return m_prevRollAvgHrv; } internal set { m_prevRollAvgHrv = value; } }

		public bool PreviousAttention { get { return m_prevAttention; } internal set { m_prevAttention = value; } }

		public bool Attention { get { return m_currAttention; } internal set { m_currAttention = value; } }

		public int CurrentRollAvgHrv { get { return m_currRollAvgHrv; } internal set { m_currRollAvgHrv = value; } }

		#region Helper Functions
		/// <summary>
		/// Checks the fields one after another in a nested chain and returns true only when each
		/// one matches. Despite the name, LastReset is compared too, and two null LastReset values
		/// count as equal.
		/// </summary>
		public Boolean EqualsIgnoreTimestamp(Object obj)
		{
			if (obj is Heatdetector)
			{
				Heatdetector other = (Heatdetector)obj;
				if (m_animalID == other.AnimalID)
					if (m_lastReset.Equals(other.LastReset) || m_lastReset == other.LastReset)
						if (m_numberOfVisits == other.NumberOfVisits)
							if (m_totalVisitingtime == other.m_totalVisitingtime)
								if (m_prevHrv == other.PreviousHrv)
									if (m_currHrv == other.CurrentHrv)
										if (m_prevRollAvgHrv == other.PreviousRollAvgHrv)
											if (m_currRollAvgHrv == other.CurrentRollAvgHrv)
												if (m_prevAttention == other.PreviousAttention)
													if (m_currAttention == other.Attention)
														return true;
				return false;
			}
			
			return false;
		}

		/// <summary>
		/// Hands the whole comparison to EqualsIgnoreTimestamp, so a Heatdetector and a
		/// non-Heatdetector are never equal.
		/// </summary>
		public  override Boolean Equals(Object obj)
		{
			if (obj is Heatdetector)
			{
				return EqualsIgnoreTimestamp(obj);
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
