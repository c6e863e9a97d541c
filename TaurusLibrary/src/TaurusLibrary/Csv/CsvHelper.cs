/*
 * Reads typed values out of an already split CSV row by column index. Every getter goes through
 * GetString, so an out-of-range index, a blank cell or a value beginning or ending with "?" all
 * count as missing. Missing or unparsable values come back as null, except in GetFloat, which
 * returns -1 instead.
 */
using System;
using System.Globalization;
using System.Linq;
using com.obrovan.agri.identifier;

namespace TaurusLibrary.Csv
{
    public static class CsvHelper
    {
        public static int? GetInt(string[] row, int index)
        {
            string s = GetString(row, index);
            if (s == null)
                return null;
            int result;
            return int.TryParse(s, out result) ? (int?)result : null;
        }

        public static float GetFloat(string[] row, int index)
        {
            string s = GetString(row, index);
            float result;
            return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : -1;
        }

        public static Responder GetResponder(string[] row, int index)
        {
            string s = GetString(row, index);
            if (s == null)
                return null;
            try
            {
                return new Responder(s);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Could not get responder from `{0}'", s);
                return null;
            }
        }

        /// <summary>
        /// Accepts only eight digits read as year, month and day. A value that parses to 0 means no
        /// date and is not logged. A day of 29 in February passes only in a leap year, because the
        /// day is checked against DaysInMonth.
        /// </summary>
        public static DateTime? GetDate(string[] row, int index)
        {
            string s = GetString(row, index);
            int number;
            if (s == null || int.TryParse(s, out number) && number == 0)
                return null;
            if (s.Length != 8 || !int.TryParse(s, out number))
            {
                Logger.Error("Could not get date from `{0}'", s);
                return null;
            }
            int year = Convert.ToInt32(s.Substring(0, 4));
            int month = Convert.ToInt32(s.Substring(4, 2));
            int day = Convert.ToInt32(s.Substring(6, 2));
            if (year == 0 || month == 0 || day == 0 || month > 12 || day > DateTime.DaysInMonth(year, month))
            {
                Logger.Error("Could not get date from `{0}'", s);
                return null;
            }
            return new DateTime(year, month, day);
        }

        public static string GetString(string[] row, int index)
        {
            if (index < 0 || index >= row.Length)
            {
                Logger.Error("Index {0} is out of bounds in [{1}]", index, string.Join(", ", row));
                return null;
            }
            string s = row[index].Trim();
            if (string.IsNullOrEmpty(s))
                return null;
            // A leading or trailing "?" makes the cell count as missing and logs an error;
            // CsvResponderWriter writes "?" into its last two columns.
            if (s.StartsWith("?") || s.EndsWith("?"))
            {
                Logger.Error("Invalid string `{0}'", s);
                return null;
            }
            return s;
        }

        /// <summary>
        /// Checks only the index range; unlike GetString, it ignores the cell's content.
        /// </summary>
        public static bool Contains(string[] row, int index)
        {
            return index >= 0 && index < row.Length;
        }
    }
}
