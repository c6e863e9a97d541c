/*
 * Writes one CSV line per rumination summary for each cow. The lines come from the rumination
 * service, queried with a date one day before today's midnight and a further argument of 1. Each
 * line holds the marker "R", the cow's user number, the date from HashDate and the percentage.
 * CreateFile writes the optional header first, and summaries without a date are dropped.
 */
using System;
using System.IO;
using com.obrovan.agri.rumination.services.rumination.domain;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Csv
{
    public class CsvRuminationWriter : BaseExporter<TextWriter>
    {
        readonly bool _writeHeader;
        readonly DateTime _date;

        public CsvRuminationWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(
            serviceManager, licenseManager, currentState, State.WriteRumination)
        {
            _writeHeader = writeHeader;
            // Computed once in the constructor, so an instance kept past midnight still asks for
            // the same day.
            _date = DateTime.Today.AddDays(-1);
        }

        protected override TextWriter CreateFile(string filepath)
        {
            TextWriter writer = new StreamWriter(filepath);
            if (_writeHeader)
                WriteHeader(writer);
            return writer;
        }

        protected override void ProcessCow(TextWriter writer, Cow cow)
        {
            var summaries = ServiceManager.RuminationService.GetAnimalSummaries(cow.AnimalID, _date, 1);
            foreach (RuminationAnimalSummary summary in summaries)
            {
                WriteData(writer, cow, summary);
            }
        }

        static void WriteHeader(TextWriter writer)
        {
            writer.Write("data_marker,");
            writer.Write("animal_number,");
            writer.Write("date,");
            writer.Write("value");
            writer.WriteLine();
        }

        static void WriteData(TextWriter writer, Cow cow, RuminationAnimalSummary summary)
        {
            // A summary without a date writes nothing at all, not even the marker.
            if (!summary.SummaryDate.HasValue)
                return;
            writer.Write("R,");
            writer.Write(cow.UserNumber);
            writer.Write(",");
            writer.Write(HashDate(summary.SummaryDate.Value));
            writer.Write(",");
            writer.Write(summary.Percentage);
            writer.WriteLine();
        }
    }
}
