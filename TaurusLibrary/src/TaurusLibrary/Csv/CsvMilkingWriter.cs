/*
 * Writes one CSV line per milking for each cow, covering milkings since a start point five days
 * before the writer was built. Flags set at construction switch between kilograms and pounds and
 * between Celsius and Fahrenheit. CreateFile opens the StreamWriter and writes the optional header
 * before any row. ProcessCow then fetches each cow's milkings and formats each one with WriteData.
 */
using System;
using System.Globalization;
using System.IO;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.milking;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Csv
{
    public class CsvMilkingWriter : BaseExporter<TextWriter>
    {
        readonly bool _pounds;
        readonly bool _fahrenheit;
        readonly bool _writeHeader;
        readonly DateTime _dateStart;

        public CsvMilkingWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool pounds, bool fahrenheit, bool writeHeader = false) : base(serviceManager, licenseManager, currentState, State.WriteMilk)
        {
            _pounds = pounds;
            _fahrenheit = fahrenheit;
            _writeHeader = writeHeader;
            // Fixed once, five days before the current local time rather than midnight, so reusing
            // an instance keeps the same start point.
            _dateStart = DateTime.Now.AddDays(-5);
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
            var milkings = ServiceManager.MilkingService.GetMilkingsForAnimalSince(cow.AnimalID, _dateStart);
            foreach (Milking milking in milkings)
            {
                WriteData(writer, cow, milking);
            }
        }

        static void WriteHeader(TextWriter writer)
        {
            writer.Write("data_marker,");
            writer.Write("animal_number,");
            writer.Write("visit_date,");
            writer.Write("milk_yield,");
            writer.Write("milk_temperature,");
            writer.Write("max_milk_speed,");
            writer.Write("avg_milk_speed,");
            writer.Write("milk_place");
            writer.WriteLine();
        }

        void WriteData(TextWriter writer, Cow cow, Milking milking)
        {
            writer.Write("M,");
            writer.Write(cow.UserNumber);
            writer.Write(",");
            if (milking.DateVisit.HasValue)
            {
                DateTime date = milking.DateVisit.Value;
                // The date part comes from the base HashDate helper, followed by "T" and a
                // two-digit hour and minute. A visit without a date leaves this column empty.
                writer.Write(HashDate(date));
                writer.Write("T");
                writer.Write(date.Hour.ToString("D2"));
                writer.Write(":");
                writer.Write(date.Minute.ToString("D2"));
            }
            writer.Write(",");
            // MilkYield is divided as grams: 12500 writes 12.5 in kilograms, or 12500 / 453.59238
            // ≈ 27.6 in pounds.
            float yield = _pounds ? GramToPounds(milking.MilkYield) : milking.MilkYield / 1000.0f;
            writer.Write(yield.ToString("F1", CultureInfo.InvariantCulture));
            writer.Write(",");
            float temperature = _fahrenheit ? CelsiusToFahrenheit(milking.Temperature) : milking.Temperature;
            writer.Write(temperature.ToString("F1", CultureInfo.InvariantCulture));
            writer.Write(",");
            // The metric value divides by 100, while the pound path multiplies by 10 before
            // converting as grams: a stored 250 writes 2.50, or 2500 / 453.59238 ≈ 5.51.
            float maxSpeed = _pounds ? GramToPounds(milking.MaxMilkSpeed * 10) : milking.MaxMilkSpeed / 100.0f;
            writer.Write(maxSpeed.ToString("F2", CultureInfo.InvariantCulture));
            writer.Write(",");
            // The average divides the already converted yield by MilkTime / 60, so 12.5 over a
            // MilkTime of 300 gives 2.50. A zero MilkTime leaves the column empty instead of
            // dividing by zero.
            if (milking.MilkTime > 0)
            {
                float avgSpeed = yield / (milking.MilkTime / 60.0f);
                writer.Write(avgSpeed.ToString("F2", CultureInfo.InvariantCulture));
            }
            writer.Write(",");
            writer.Write(milking.MilkPlace);
            writer.WriteLine();
        }

        static float GramToPounds(float gram)
        {
            return gram / 453.59238f;
        }

        /// <summary>
        /// The multiplication by 9 happens in int before the float division: 37 gives 333 / 5.0 +
        /// 32 = 98.6.
        /// </summary>
        static float CelsiusToFahrenheit(int celsius)
        {
            return celsius * 9 / 5.0f + 32;
        }
    }
}
