/*
 * Splits an animal's quarter-hour eating data into eight-quarter periods, each with a summed total
 * and a period number from 1 to 12.
 */
using System;
using System.Collections.Generic;

using com.obrovan.agri.services.eating.domain;
using com.obrovan.agri.services.labels.domain;

namespace com.obrovan.agri.services.eating.service
{
	public class EatingPeriodCalculator
	{
		public static List<EatingPeriod> LabelDataToEatingPeriods (LabelData labelData)
		{
			List<EatingPeriod> eatingPeriods = new List<EatingPeriod>();

			DateTime readTime = labelData.Timestamp.Value;
			readTime = readTime.AddMinutes(1);
			int[] data = labelData.QuarterData;

			int periodNo = GetStartPeriod (readTime);
			// Example: read time 10:15 gives quarter 41, so start index 1 and period 5; indexes 1,
			// 9 up to 81 yield periods 5 down to 1, then 12 down to 7.
			for (int startIndex = GetStartPeriodIndex (readTime); startIndex <= (24 * 60)/15 - 8; startIndex += 8) 
			{
				EatingPeriod ep = new EatingPeriod (readTime, startIndex, data);
				int tmpPeriodNo = periodNo--;

				if (tmpPeriodNo < 1) {
					ep.PeriodNo = 12 + tmpPeriodNo;
				} else {
					ep.PeriodNo = tmpPeriodNo;
				}

				eatingPeriods.Add (ep);
			}

			return eatingPeriods;
		}

		public static int GetStartPeriodIndex (DateTime readTime)
		{
			return ((int)readTime.TimeOfDay.TotalMinutes / 15) % 8;
		}

		public static int GetStartPeriod (DateTime readTime)
		{
			return ((int)readTime.TimeOfDay.TotalMinutes / 15) / 8;
		}
	}
}
