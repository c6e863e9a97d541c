/*
 * Exports up to two "A" rows of lactivator readings per cow, one for the LEG_REALTIME activity
 * type and one for INTIME. Each series is fetched from the activity service, reversed and cut to
 * 12 entries. WriteData then writes the animal number, the first responder, a timestamp taken from
 * the series' last entry and every entry's XFactor. The optional header line is written only when
 * the base class asks CreateFile for the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TaurusLibrary.Domain;
using com.obrovan.agri.activity;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Exports lactivator data to CSV
	/// </summary>
	public class CsvActivityWriter : BaseExporter<TextWriter>
	{
		/// <summary>
		/// writeHeader decides whether CreateFile puts a line of column names at the top of each
		/// new file.
		/// </summary>
		public CsvActivityWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(serviceManager, licenseManager, currentState, State.WriteActivity)
		{
			_writeHeader = writeHeader;
		}

		protected override TextWriter CreateFile(string filepath)
		{
			TextWriter writer = new StreamWriter(filepath);

			if (_writeHeader)
			{
				WriteHeader(writer);
			}
			
			return writer;
		}

		protected override void ProcessCow(TextWriter writer, Cow cow)
		{
			var dataActivities = ServiceManager.ActivityService.GetLactivatorData(cow.AnimalID, LactivatorActivityTypes.LEG_REALTIME);
			// After the reversal, removing from the front keeps the final 12 entries of the
			// reversed list. With 20 readings, RemoveRange(0, 8) drops the first 8 and leaves 12,
			// which fill value_01 to value_12.
			dataActivities.Reverse();
			if (dataActivities.Count > 12)
			{
				dataActivities.RemoveRange(0, dataActivities.Count - 12);
			}
			
			WriteData(writer, cow, dataActivities);

			var restingActivities = ServiceManager.ActivityService.GetLactivatorData(cow.AnimalID, LactivatorActivityTypes.INTIME);
			restingActivities.Reverse();
			if (restingActivities.Count > 12)
			{
				restingActivities.RemoveRange(0, restingActivities.Count - 12);
			}
			WriteData(writer, cow, restingActivities);
		}

		private static void WriteHeader(TextWriter writer)
		{
			writer.Write("data_marker,");
			writer.Write("animal_number,");
			writer.Write("obrovan_tag_number,");
			writer.Write("activity_date,");
			writer.Write("value_01,");
			writer.Write("value_02,");
			writer.Write("value_03,");
			writer.Write("value_04,");
			writer.Write("value_05,");
			writer.Write("value_06,");
			writer.Write("value_07,");
			writer.Write("value_08,");
			writer.Write("value_09,");
			writer.Write("value_10,");
			writer.Write("value_11,");
			writer.Write("value_12");
			writer.WriteLine();
		}

		private static void WriteData(TextWriter writer, Animal cow, List<Activity> data)
		{
			// A series with zero or one entry produces no line at all.
			if (data.Count <= 1)
			{
				return;
			}
			writer.Write("A,");
			writer.Write(cow.UserNumber);
			writer.Write(",");
			writer.Write(cow.GetResponder(0));
			writer.Write(",");
			// The row's timestamp comes from the last entry of the trimmed list. If that entry has
			// no period time, only the marker, number and responder are written before the line
			// ends.
			var lactivatorActivity = (LactivatorActivity) data[data.Count - 1];
			if (lactivatorActivity.PeriodDateTime.HasValue)
			{
				var timestamp = lactivatorActivity.PeriodDateTime.Value;
				writer.Write(HashDate(timestamp));
				writer.Write("T");
				writer.Write(timestamp.Hour.ToString("D2"));
				writer.Write(":");
				writer.Write(timestamp.Minute.ToString("D2"));
				writer.Write(",");

				foreach (var activity in data)
				{
					var la = (LactivatorActivity)activity;
					writer.Write(la.XFactor);
					writer.Write(",");
				}
			}
			writer.WriteLine();
		}

		private readonly bool _writeHeader;
	}
}
