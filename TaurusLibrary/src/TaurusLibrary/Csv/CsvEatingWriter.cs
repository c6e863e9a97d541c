/*
 * Writes "E" rows of daily eating totals for each cow over a fixed two-day window that ends
 * yesterday. The window is computed once, when the writer is built. For each cow, ProcessCow
 * fetches the summaries from the eating service and writes one row per summary.
 */
using System;
using System.IO;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.eating.domain;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Exports eating data to CSV
	/// </summary>
	public class CsvEatingWriter : BaseExporter<TextWriter>
	{
		public CsvEatingWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(serviceManager, licenseManager, currentState, State.WriteEating)
		{
			_writeHeader = writeHeader;
			// If today is the 10th, the window runs from the 8th to the 9th. It stays fixed for
			// the writer's lifetime, even if an export runs past midnight.
			_dateEnd = DateTime.Today.AddDays(-1);
			_dateStart = _dateEnd.AddDays(-1);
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
			var summaries = ServiceManager.EatingService.GetAnimalSummaries(cow.AnimalID, _dateStart, _dateEnd);
			foreach (var summary in summaries)
			{
				WriteData(writer, cow, summary);
			}
		}

		private static void WriteHeader(TextWriter writer)
		{
			writer.Write("data_marker,");
			writer.Write("animal_number,");
			writer.Write("date,");
			writer.Write("value");
			writer.WriteLine();
		}

		private static void WriteData(TextWriter writer, Animal cow, EatingAnimalSummary summary)
		{
			writer.Write("E,");
			writer.Write(cow.UserNumber);
			writer.Write(",");
			// A summary without a date leaves the date field empty but still writes its total.
			if (summary.SummaryDate != null)
			{
				writer.Write(HashDate(summary.SummaryDate.Value));
			}
			writer.Write(",");
			writer.Write(summary.Total);
			writer.WriteLine();
		}

		private readonly bool _writeHeader;
		private readonly DateTime _dateStart;
		private readonly DateTime _dateEnd;
	}
}
