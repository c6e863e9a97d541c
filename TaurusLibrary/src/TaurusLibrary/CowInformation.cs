/*
 * Builds a cow record from a comma-separated line, a Taurus ADIS event or a DeLaval ADIS event
 * through three static factories, each of which fills the read-only properties and then runs
 * Validate. Validate marks the record invalid for a missing responder, or for a number, group or
 * feed plan out of range, logging each problem it finds. ToString writes a one-line summary whose
 * column widths grow with the widest number and group printed so far. It does this through two
 * static fields shared by all instances.
 */
using System;
using Adis;
using com.obrovan.agri.identifier;
using TaurusLibrary.Adis;

namespace TaurusLibrary
{
    public class CowInformation
    {
        /// <summary>
        /// Shared by every instance and only ever widened by ToString. Output printed later is
        /// padded to the widest value seen up to that point.
        /// </summary>
        private static int _maxNumberDigits = 1;
        private static int _maxGroupDigits = 1;

        /// <summary>
        ///     Uniquely assigned by the farmer. _Although this number can change, it is unlikely to.
        /// </summary>
        public int UserNumber { get; private set; }

        /// <summary>
        ///     The lactation to start. When lactating 0 will start counting at the current day.
        /// </summary>
        public int? Lactation { get; private set; }

        /// <summary>
        ///     Can be any number between 0 and 9999. A group number of zero is the default group.
        /// </summary>
        public int? Group { get; private set; }

        public int? FeedPlanId { get; private set; }

        public int? PregnancyState { get; private set; }

        /// <summary>
        ///     Uniquely assigned by the Government. Although this number can change, it is unlikely to. Sometimes farmers want to visualize the number on RFID chips instead of their own.
        /// </summary>
        public string LifeNumber { get; private set; }

        public com.obrovan.agri.identifier.Responder Responder { get; private set; }

        public DateTime? BirthDate { get; private set; }

        public DateTime? CalvingDate { get; private set; }

        public DateTime? InseminationDate { get; private set; }

        public DateTime? DryOffDate { get; private set; }

        public DateTime? HeatDate { get; private set; }

        public DateTime? PregnancyCheckDate { get; private set; }

        public DateTime? KeepOpenDate { get; private set; }

        public com.obrovan.agri.identifier.Responder Responder2 { get; private set; }

        public bool IsValid { get; private set; } = true;

        public string AdisErrorLine { get; private set; } = "";

        /// <summary>
        /// Splits on every comma with no quote handling, then reads columns by position. Dry-off
        /// date is at 7 and lactation at 8. A missing or unreadable number becomes -1, which
        /// Validate then rejects.
        /// </summary>
        public static CowInformation FromCsv(string line)
        {
            var pieces = line.Split(',');
            var cow = new CowInformation
            {
                UserNumber = Csv.CsvHelper.GetInt(pieces, 0) ?? -1,
                Responder = Csv.CsvHelper.GetResponder(pieces, 1),
                Group = Csv.CsvHelper.GetInt(pieces, 2),
                BirthDate = Csv.CsvHelper.GetDate(pieces, 3),
                CalvingDate = Csv.CsvHelper.GetDate(pieces, 4),
                HeatDate = Csv.CsvHelper.GetDate(pieces, 5),
                InseminationDate = Csv.CsvHelper.GetDate(pieces, 6),
                DryOffDate = Csv.CsvHelper.GetDate(pieces, 7),
                Lactation = Csv.CsvHelper.GetInt(pieces, 8),
                PregnancyState = Csv.CsvHelper.GetInt(pieces, 9),
                PregnancyCheckDate = Csv.CsvHelper.GetDate(pieces, 10)
            };

            // Columns 11 to 13 are optional. Each property is set only when its column exists and
            // otherwise stays null.
            if (Csv.CsvHelper.Contains(pieces, 11))
            {
                cow.Responder2 = Csv.CsvHelper.GetResponder(pieces, 11);
            }

            if (Csv.CsvHelper.Contains(pieces, 12))
            {
                cow.LifeNumber = Csv.CsvHelper.GetString(pieces, 12);
            }

            if (Csv.CsvHelper.Contains(pieces, 13))
            {
                cow.KeepOpenDate = Csv.CsvHelper.GetDate(pieces, 13);
            }

            cow.Validate();

            return cow;
        }

        /// <summary>
        /// Reads by named keys, and it is the only factory that sets FeedPlanId. The second
        /// responder comes from the Responder2Option key.
        /// </summary>
        public static CowInformation FromAdis(AdisEvent adisEvent)
        {
            var cow = new CowInformation
            {
                Responder = adisEvent.GetResponder(DdiConstant.ResponderNumber),
                UserNumber = adisEvent.GetData<int>(DdiConstant.CowNumber),
                CalvingDate = adisEvent.GetData<DateTime?>(DdiConstant.CalvingDate),
                Group = adisEvent.GetData<int?>(DdiConstant.GroupNumber),
                FeedPlanId = adisEvent.GetData<int?>(DdiConstant.FeedPlanId),
                BirthDate = adisEvent.GetData<DateTime?>(DdiConstant.Birthdate),
                Lactation = adisEvent.GetData<int?>(DdiConstant.LactationNumber),
                DryOffDate = adisEvent.GetData<DateTime?>(DdiConstant.DryOffDate),
                HeatDate = adisEvent.GetData<DateTime?>(DdiConstant.HeatDate),
                InseminationDate = adisEvent.GetData<DateTime?>(DdiConstant.InseminationDate),
                LifeNumber = adisEvent.GetData<string>(DdiConstant.LifeNumber),
                PregnancyState = adisEvent.GetData<int?>(DdiConstant.PregnancyState),
                PregnancyCheckDate = adisEvent.GetData<DateTime?>(DdiConstant.PregnancyCheckDate),
                KeepOpenDate = adisEvent.GetData<DateTime?>(DdiConstant.KeepOpenDate),
                Responder2 = adisEvent.GetResponder(DdiConstant.Responder2Option),
                AdisErrorLine = adisEvent.ToAdisErrorString()
            };

            cow.Validate();

            return cow;
        }

        /// <summary>
        /// Lactation is read as a plain int, not a nullable one. FeedPlanId, LifeNumber and
        /// KeepOpenDate stay null, so the feed plan check in Validate always passes for these
        /// records.
        /// </summary>
        public static CowInformation FromDeLaval(AdisEvent adisEvent, bool responder2)
        {
            var cow = new CowInformation
            {
                UserNumber = adisEvent.GetData<int>(DdiConstant.DeLavalCowNumber),
                Responder = adisEvent.GetResponder(DdiConstant.DeLavalResponderNumber),
                CalvingDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalCalvingDate),
                Lactation = adisEvent.GetData<int>(DdiConstant.DeLavalLactation),
                Group = adisEvent.GetData<int?>(DdiConstant.DeLavalGroupNumber),
                BirthDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalBirthdate),
                DryOffDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalDryOffDate),
                HeatDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalHeatDate),
                InseminationDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalInseminationDate),
                PregnancyCheckDate = adisEvent.GetData<DateTime?>(DdiConstant.DeLavalPregnancyCheckDate),
                AdisErrorLine = adisEvent.ToAdisErrorString()
            };

            var pregnancyState = adisEvent.GetData<int?>(DdiConstant.DeLavalPregnancyState);
            // DeLaval's source value 0 becomes 2 and 1 stays 1. A null or any other value, for
            // example 5, becomes 0.
            switch (pregnancyState)
            {
                case 0:
                    cow.PregnancyState = 2;
                    break;
                case 1:
                    cow.PregnancyState = 1;
                    break;
                default:
                    cow.PregnancyState = 0;
                    break;
            }

            // The second responder is read only when the caller asks for it; otherwise it stays
            // null.
            if (responder2)
            {
                cow.Responder2 = adisEvent.GetResponder(DdiConstant.DeLavalResponder2);
            }

            cow.Validate();

            return cow;
        }

        private void Validate()
        {
            // Once invalid, no further checks or warnings. Otherwise every check runs, so one
            // record can log several warnings.
            if (!IsValid) return;
            if (Responder == null)
            {
                Logger.Warn("Cow {0} has no responder", UserNumber);
                IsValid = false;
            }

            if (UserNumber < 0 || UserNumber > 99999999)
            {
                Logger.Warn("Cow has invalid number {0}", UserNumber);
                IsValid = false;
            }

            // The relational pattern does not match null, so a missing group passes. 0 and 9999
            // pass, while -1 and 10000 fail; FeedPlanId below uses the same rule.
            if (Group is < 0 or > 9999)
            {
                Logger.Warn("Cow has invalid group {0}", Group);
                IsValid = false;
            }

            if (FeedPlanId is < 0 or > 9999)
            {
                Logger.Warn("Cow has invalid feed plan {0}", FeedPlanId);
                IsValid = false;
            }
        }

        public override string ToString()
        {
            // Widths are widened before padding. After numbers 7 and then 123 are printed, a later
            // 7 prints as "  7", while the first one printed as "7".
            _maxNumberDigits = Math.Max(_maxNumberDigits, UserNumber.ToString().Length);
            // A null Group gives an empty string, so it never widens the column and prints as
            // padding only.
            _maxGroupDigits = Math.Max(_maxGroupDigits, Group.ToString().Length);

            var userNumber = UserNumber.ToString().PadLeft(_maxNumberDigits);
            var group = Group.ToString()?.PadLeft(_maxGroupDigits);

            return $"Number: {userNumber}, Responder(0): {Responder:D15}, Group: {group}, IsValid: {IsValid}";
        }
    }
}
