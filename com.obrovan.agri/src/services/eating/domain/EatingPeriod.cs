using System;

namespace com.obrovan.agri.services.eating.domain
{
	/// <summary>
	/// Eating period object.
	/// </summary>
	public class EatingPeriod 
	{
		/// <summary>
		/// The total eating seconds for the animal.
		/// </summary>
		public int TotalEatingSeconds { get; set; }

		/// <summary>
		/// The period number for 24 hours
		/// </summary>
		public int PeriodNo {get; set; }

		/// <summary>
		/// The period end time.
		/// </summary>
		public DateTime PeriodEndTime { get; set; }

		/// <summary>
		/// Empty default constructor.
		/// </summary>
		public EatingPeriod()
		{
		}

		public EatingPeriod (DateTime readTime, int startIndex, int[] data)
		{
			PeriodEndTime = readTime.AddMinutes(-15*startIndex);

			for (int k = 0; k < 8; k++)
			{
				TotalEatingSeconds += data[k + startIndex];
			}

		}		
	}
}
