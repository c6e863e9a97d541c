/*
 * Writes one CSV line per cow, pairing the first responder's value with the cow's user number and
 * followed by two "?" columns. Cows without a first responder are skipped with a warning. The
 * optional header is written in CreateFile before any row.
 */
using System.IO;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Csv
{
    public class CsvResponderWriter : BaseExporter<TextWriter>
    {
        readonly bool _writeHeader;

        public CsvResponderWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(
            serviceManager, licenseManager, currentState, State.WriteResponder)
        {
            _writeHeader = writeHeader;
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
            if (cow.GetResponder(0) == null)
            {
                Logger.Warn("Could not get responder from cow {0}", cow.AnimalID);
                return;
            }
            WriteData(writer, cow);
        }

        static void WriteHeader(TextWriter writer)
        {
            writer.Write("obrovan_tag_number,");
            writer.Write("animal_number,");
            // The lone comma leaves the last two header names empty, so the header has four
            // columns like each data row.
            writer.Write(",");
            writer.WriteLine();
        }

        static void WriteData(TextWriter writer, Cow cow)
        {
            // ProcessCow has already checked GetResponder(0) for null, so this is reached only for
            // a cow with a first responder.
            writer.Write(cow.GetResponder(0).Value);
            writer.Write(",");
            writer.Write(cow.UserNumber);
            writer.Write(",?,?");
            writer.WriteLine();
        }
    }
}
