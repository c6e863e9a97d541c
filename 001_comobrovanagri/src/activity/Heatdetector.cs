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
		public Boolean EqualsIgnoreTimestamp(Object obj)
		{
			if (obj is Heatdetector)
			{
				Heatdetector l_zero = (Heatdetector)obj;
				if (m_animalID == l_zero.AnimalID)
					if (m_lastReset.Equals(l_zero.LastReset) || m_lastReset == l_zero.LastReset)
						if (m_numberOfVisits == l_zero.NumberOfVisits)
							if (m_totalVisitingtime == l_zero.m_totalVisitingtime)
								if (m_prevHrv == l_zero.PreviousHrv)
									if (m_currHrv == l_zero.CurrentHrv)
										if (m_prevRollAvgHrv == l_zero.PreviousRollAvgHrv)
											if (m_currRollAvgHrv == l_zero.CurrentRollAvgHrv)
												if (m_prevAttention == l_zero.PreviousAttention)
													if (m_currAttention == l_zero.Attention)
														return true;
				return false;
			}
			
			return false;
		}

		public  override Boolean Equals(Object obj)
		{
			if (obj is Heatdetector)
			{
				Heatdetector l_zero = (Heatdetector)obj;
				return EqualsIgnoreTimestamp(l_zero);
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
