/*
 * Turns one cow record, taken from a Taurus ADIS event, a DeLaval ADIS event or a CSV line, into
 * properties and a validity flag. Each Parse method fills the properties from its own source and
 * then calls Validate, which can only clear IsValid. The static file methods create one instance
 * per event or line and keep only the valid ones. They also remove each parsed number from the
 * caller's animals dictionary, so the keys left there are numbers that no record in the input
 * carried.
 */
using Adis;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.livestock;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TaurusLib
{
    public class CowInformation
    {
        /// <summary>
        /// Starts valid. Validate is the only code that clears the flag, and nothing sets it back,
        /// so a failed check stays for the life of the object.
        /// </summary>
        public CowInformation()
        {
            IsValid = true;
        }
        public int Number { get; private set; }
        public int? Lactation { get; private set; }
        public int? Group { get; private set; }
        public int? PregnancyState { get; private set; }
        public string LifeNumber { get; private set; }
        public Responder Responder { get; private set; }
        public Responder Responder2 { get; private set; }
        public bool Responder2Option { get; private set; }

        public DateTime? BirthDate { get; private set; }
        public DateTime? CalvingDate { get; private set; }
        public DateTime? InseminationDate { get; private set; }
        public DateTime? DryoffDate { get; private set; }
        public DateTime? HeatDate { get; private set; }
        public DateTime? PregnancyCheckDate { get; private set; }

        public bool Inseminated { get; private set; }
        public string AdisErrorLine { get; private set; }

        // indicating if the read information is valid
        public bool IsValid { get; private set; }

        /// <summary>
        /// Fills the properties from a Taurus event by numeric data key and keeps the event's error
        /// string for reporting. It validates last, so Validate sees the responder and number just
        /// read.
        /// </summary>
        public void ParseTaurus(AdisEvent adisEvent)
        {
            Responder = AdisHelper.GetResponder(adisEvent, 201812);
            Number = adisEvent.GetData<int>(201896);
            CalvingDate = adisEvent.GetData<DateTime?>(200042);
            Group = adisEvent.GetData<int?>(200064);
            BirthDate = adisEvent.GetData<DateTime?>(201695);
            Lactation = adisEvent.GetData<int?>(900058);
            DryoffDate = adisEvent.GetData<DateTime?>(200513);
            HeatDate = adisEvent.GetData<DateTime?>(201743);
            InseminationDate = adisEvent.GetData<DateTime?>(200050);
            LifeNumber = adisEvent.GetData<string>(202461);
            PregnancyState = adisEvent.GetData<int?>(900085);
            PregnancyCheckDate = adisEvent.GetData<DateTime?>(900059);

            // Whether the event carries the second responder key is stored separately from the
            // responder read under that key.
            Responder2Option = adisEvent.Contains(11812);
            Responder2 = AdisHelper.GetResponder(adisEvent, 11812);

            AdisErrorLine = adisEvent.ToAdisErrorString();
            Validate();
        }

        /// <summary>
        /// Uses a separate set of keys for DeLaval events. No second responder is read here:
        /// Responder2Option is forced false, and LifeNumber is left unset.
        /// </summary>
        public void ParseDelaval(AdisEvent adisEvent)
        {
            Number = adisEvent.GetData<int>(300001);
            Responder = AdisHelper.GetResponder(adisEvent, 303931);

            CalvingDate = adisEvent.GetData<DateTime?>(300035);
            Group = adisEvent.GetData<int?>(300003);
            BirthDate = adisEvent.GetData<DateTime?>(300033);
            Lactation = adisEvent.GetData<int?>(900058);
            DryoffDate = adisEvent.GetData<DateTime?>(300194);
            HeatDate = adisEvent.GetData<DateTime?>(300034);
            InseminationDate = adisEvent.GetData<DateTime?>(300357);
            int? pregnancyState = adisEvent.GetData<int?>(304058);

            Responder2Option = false;
            AdisErrorLine = adisEvent.ToAdisErrorString();
            PregnancyCheckDate = adisEvent.GetData<DateTime?>(351141);
            // DeLaval's pregnancy value is remapped. The state starts at 0, then a source 0
            // becomes 2 and a source 1 stays 1. A null or any other value, say 3, leaves 0.
            PregnancyState = 0;
            if (pregnancyState == 0)
            {
                PregnancyState = 2;
            }

            if (pregnancyState == 1)
            {
                PregnancyState = 1;
            }

            Validate();
        }

        /// <summary>
        /// Reads the raw line by column position: 0 number, 1 responder, 2 group, 3 to 6 birth,
        /// calving, heat and insemination dates, 7 dry-off date, 8 lactation, 9 pregnancy state, 10
        /// pregnancy check date.
        /// </summary>
        public void ParseCsv(string line)
        {
            Number = CsvHelper.GetInt(line, 0);
            Responder = CsvHelper.GetResponder(line, 1);
            Group = CsvHelper.GetInt(line, 2);
            BirthDate = CsvHelper.GetDate(line, 3);
            CalvingDate = CsvHelper.GetDate(line, 4);
            HeatDate = CsvHelper.GetDate(line, 5);
            InseminationDate = CsvHelper.GetDate(line, 6);
            Lactation = CsvHelper.GetInt(line, 8);
            DryoffDate = CsvHelper.GetDate(line, 7);
            PregnancyState = CsvHelper.GetInt(line, 9);
            PregnancyCheckDate = CsvHelper.GetDate(line, 10);
            
            //optional fields
            Responder2Option = CsvHelper.Contains(line, 11);
            // Read whether or not column 11 exists. Responder2Option above records whether it was
            // there. LifeNumber is only assigned when column 12 exists and otherwise stays null.
            Responder2 = CsvHelper.GetResponder(line, 11);
            if (CsvHelper.Contains(line, 12))
            {
                LifeNumber = CsvHelper.GetString(line, 12);
            }
            Validate();
        }

        /// <summary>
        /// Skipped entirely once the record is already invalid. Otherwise both checks run, so one
        /// record can log two warnings.
        /// </summary>
        private void Validate()
        {
            // only check the ones that are still valid
            if (IsValid)
            {
                if (Responder == null)
                {
                    Logger.Log("Read cow information, Invalid responder number!", LogLevel.Warning);
                    IsValid = false;
                }
                // Accepts 0 through 99999999 inclusive, so -1 or 100000000 mark the record
                // invalid.
                if (Number < 0 || Number > 99999999)
                {
                    Logger.Log("Read cow information, Invalid number " + Number, LogLevel.Warning);
                    IsValid = false;
                }
            }
        }

        /// <summary>
        /// Reads only the events of definition 0. A null file or a missing definition returns an
        /// empty list and leaves animals untouched.
        /// </summary>
        static public List<CowInformation> ParseDeLavalFile(IAdisFile adisFile, Dictionary<int, Cow> animals)
        {
            List<CowInformation> result = new List<CowInformation>();
            if (adisFile != null)
            {
                AdisDefinition definition000000 = adisFile.GetDefinition(0);
                if (definition000000 == null)
                {
                    return result;
                }
                else
                {
                    foreach (AdisEvent adisEvent in adisFile.GetEventsOfDefinition(definition000000))
                    {
                        CowInformation cowInformation = new CowInformation();
                        cowInformation.ParseDelaval(adisEvent);
                        if (cowInformation.IsValid)
                        {
                            result.Add(cowInformation);
                        }
                        // Removes by number whether or not the record was valid. Dictionary.Remove
                        // on a key that is not present does nothing.
                        animals.Remove(cowInformation.Number);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same flow as the DeLaval reader, but takes the events of the definition with numeric key
        /// 201863 and parses them with ParseTaurus.
        /// </summary>
        static public List<CowInformation> ParseTaurusFile(IAdisFile adisFile, Dictionary<int, Cow> animals)
        {
            List<CowInformation> result = new List<CowInformation>();
            if (adisFile != null)
            {
                AdisDefinition definition = adisFile.GetDefinition(201863);
                if (definition == null)
                {
                    return result;
                }
                else
                {
                    foreach (AdisEvent adisEvent in adisFile.GetEventsOfDefinition(definition))
                    {
                        CowInformation cowInformation = new CowInformation();
                        cowInformation.ParseTaurus(adisEvent);
                        if (cowInformation.IsValid)
                        {
                            result.Add(cowInformation);
                        }
                        animals.Remove(cowInformation.Number);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parses every line from the reader's current position until ReadLine returns null,
        /// including a first line if it is a header.
        /// </summary>
        static public List<CowInformation> ParseCsvFile(StreamReader csvFile, Dictionary<int, Cow> animals)
        {
            List<CowInformation> result = new List<CowInformation>();
            string line = "";
            line = csvFile.ReadLine();
            while (line != null)
            {
                // An exception on one line is logged with that line's text, and the loop moves on
                // to the next line. A line that throws before Remove leaves its animal in the
                // dictionary.
                try
                {
                    CowInformation cowInformation = new CowInformation();
                    cowInformation.ParseCsv(line);
                    if (cowInformation.IsValid)
                    {
                        result.Add(cowInformation);
                    }
                    animals.Remove(cowInformation.Number);
                }
                catch (Exception ex)
                {
                    Logger.Log("Line " + line + " contains an error. " + ex.Message, LogLevel.Error);
                }

                line = csvFile.ReadLine();
            }
            return result;
        }
    }
}
