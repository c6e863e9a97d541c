/*
 * Holds a livestock holding's animal and group totals, which only code in the same assembly can
 * set; equality compares both totals, and JSON goes through the converter named on the class.
 */
using System;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Livestock;

namespace com.obrovan.agri.services.livestock
{
	/// <summary>
	/// A summary of the livestock.
	/// </summary>
	[Serializable]
	[JsonConverter(typeof(LivestockSummaryConverter))]
	public class LivestockSummary : com.obrovan.dweb.io.AbstractServerDataObject
	{
		private int m_NoGroups;

		public int NoAnimals
		{
			get
			{
				return m_NoAnimals;
			}
			internal set
			{
				m_NoAnimals = value;
			}
		}

		public int NoGroups
		{

			get
			{
				return m_NoGroups;
			}
			internal set
			{
				m_NoGroups = value;
			}
		}

		private int m_NoAnimals;

		/// <summary>
		/// True for the same reference, or for any LivestockSummary with equal animal and group
		/// counts; null or other types return false.
		/// </summary>
		public override bool Equals(Object obj)
		{
			if(this==obj)
			{
				return true;
			}	
			LivestockSummary compare = obj as LivestockSummary;
			if(compare == null)
			{
				return false;
			}
			if(this.m_NoAnimals != compare.m_NoAnimals)
			{
				return false;
			}
			if(this.m_NoGroups != compare.m_NoGroups)
			{
				return false;
			}
			
			return true;
		}

		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
