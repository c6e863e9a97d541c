/*
 * Replacement for the outside Adis library, which can't be had: a small reader and writer of ADIS
 * files with only the members this project calls. It is written from its callers, not from the
 * library. The record layout is the one IxleRaWriter writes by hand:
 *   D<status><entity:6>{<item:8><length:2><decimals:1>}   a definition (the columns of an entity)
 *   V<status><entity:6>{<value:length>}                     a value line of the last D of that entity
 *   R<status><entity:6>{<item:8><length:2><decimals:1>}   a request: the other side asks for an entity
 *   C...  a comment,  Z...  the end of the file.
 * Lines that cannot be read are skipped. Status letters: H header, N normal, S shown, U new,
 * C confirmed. Values are fixed width: numbers right-aligned without a decimal point
 * (value x 10^decimals), text left-aligned, dates yyyyMMdd (in a column of 6, and for times,
 * HHmmss); a value of all '?' is unknown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Adis
{
    public enum LineStatus
    {
        Header,
        Normal,
        Shown,
        New,
        Confirmed
    }

    public class ColumnDefinition
    {
        public ColumnDefinition(int ddi, int length, int resolution)
        {
            Ddi = ddi;
            Length = length;
            Resolution = resolution;
        }

        public int Ddi { get; }
        public int Length { get; }
        public int Resolution { get; }
    }

    public interface IAdisFile
    {
        AdisDefinition GetDefinition(int entityNumber);
        List<AdisEvent> GetEventsOfDefinition(AdisDefinition definition);
        List<AdisRequest> GetRequests();
        void AddDefinition(AdisDefinition definition);
        void AddEvent(AdisEvent adisEvent);
        void WriteToFile(string path);
    }

    public class AdisFile : IAdisFile
    {
        private const string StatusLetters = "HNSUC";
        private readonly List<AdisDefinition> _definitions = new List<AdisDefinition>();
        private readonly List<AdisEvent> _events = new List<AdisEvent>();
        private readonly List<AdisRequest> _requests = new List<AdisRequest>();

        public string FileName { get; private set; }

        public void Open(string path)
        {
            FileName = path;
            foreach (var line in File.ReadAllLines(path))
            {
                if (line.Length == 0 || line[0] == 'C' || line[0] == 'Z')
                {
                    continue;
                }
                int entity;
                if (line.Length < 8 || StatusLetters.IndexOf(line[1]) < 0 || !int.TryParse(line.Substring(2, 6), out entity))
                {
                    continue;
                }
                var status = (LineStatus)StatusLetters.IndexOf(line[1]);
                var definition = _definitions.LastOrDefault(d => d.EntityNumber == entity);
                switch (line[0])
                {
                    case 'D':
                        var columns = ReadColumns(line);
                        if (columns == null)
                        {
                            break;
                        }
                        definition = new AdisDefinition(entity, status);
                        columns.ForEach(c => definition.AddDdi(c.Ddi, c.Length, c.Resolution));
                        AddDefinition(definition);
                        break;
                    case 'R':
                        var requested = ReadColumns(line);
                        if (requested == null)
                        {
                            break;
                        }
                        var request = new AdisRequest(entity);
                        requested.ForEach(c => request.AddDdi(c.Ddi, c.Length, c.Resolution));
                        _requests.Add(request);
                        break;
                    case 'V':
                        if (definition == null)
                        {
                            break;
                        }
                        _events.Add(new AdisEvent(definition, status, line));
                        break;
                }
            }
        }

        private static List<ColumnDefinition> ReadColumns(string line)
        {
            var columns = new List<ColumnDefinition>();
            for (var i = 8; i < line.Length; i += 11)
            {
                int ddi, length, resolution;
                if (i + 11 > line.Length
                    || !int.TryParse(line.Substring(i, 8), out ddi)
                    || !int.TryParse(line.Substring(i + 8, 2), out length)
                    || !int.TryParse(line.Substring(i + 10, 1), out resolution))
                {
                    return null;
                }
                columns.Add(new ColumnDefinition(ddi, length, resolution));
            }
            return columns;
        }

        public AdisDefinition GetDefinition(int entityNumber)
        {
            return _definitions.LastOrDefault(d => d.EntityNumber == entityNumber);
        }

        public List<AdisEvent> GetEventsOfDefinition(AdisDefinition definition)
        {
            return _events.Where(e => e.Definition == definition).ToList();
        }

        public List<AdisRequest> GetRequests()
        {
            return _requests.ToList();
        }

        public void AddDefinition(AdisDefinition definition)
        {
            _definitions.Add(definition);
        }

        public void AddEvent(AdisEvent adisEvent)
        {
            _events.Add(adisEvent);
        }

        public void WriteToFile(string path)
        {
            var lines = new List<string>();
            foreach (var definition in _definitions)
            {
                lines.Add(Line('D', definition.Status, definition.EntityNumber,
                    definition.Columns.Select(c => $"{c.Ddi:D8}{c.Length:D2}{c.Resolution:D1}")));
                lines.AddRange(GetEventsOfDefinition(definition).Select(e => e.ToAdisErrorString()));
            }
            lines.Add("ZN");
            File.WriteAllLines(path, lines);
            FileName = path;
        }

        internal static string Line(char type, LineStatus status, int entity, IEnumerable<string> fields)
        {
            return type.ToString() + StatusLetters[(int)status] + entity.ToString("D6") + string.Concat(fields);
        }
    }

    public class AdisDefinition
    {
        public AdisDefinition(int entityNumber, LineStatus status)
        {
            EntityNumber = entityNumber;
            Status = status;
        }

        public int EntityNumber { get; }
        public LineStatus Status { get; }
        public List<ColumnDefinition> Columns { get; } = new List<ColumnDefinition>();

        public void AddDdi(int ddi, int length, int resolution)
        {
            Columns.Add(new ColumnDefinition(ddi, length, resolution));
        }

        public AdisEvent CreateAdisEvent()
        {
            return new AdisEvent(this, Status, null);
        }
    }

    public class AdisEvent
    {
        private readonly string[] _values;
        private readonly string _line;

        internal AdisEvent(AdisDefinition definition, LineStatus status, string line)
        {
            Definition = definition;
            LineStatus = status;
            _line = line;
            _values = new string[definition.Columns.Count];
            var position = 8;
            for (var i = 0; line != null && i < _values.Length; i++)
            {
                var length = definition.Columns[i].Length;
                _values[i] = position < line.Length ? line.Substring(position, Math.Min(length, line.Length - position)) : null;
                position += length;
            }
        }

        public AdisDefinition Definition { get; }
        public LineStatus LineStatus { get; }

        /// <summary>True when the definition has the column, set or not.</summary>
        public bool Contains(int ddi)
        {
            return IndexOf(ddi) >= 0;
        }

        private int IndexOf(int ddi)
        {
            return Definition.Columns.FindIndex(c => c.Ddi == ddi);
        }

        /// <summary>The value of a column, or the default of T when the column is missing or unknown.</summary>
        public T GetData<T>(int ddi)
        {
            var index = IndexOf(ddi);
            var text = index < 0 ? null : _values[index]?.Trim();
            if (string.IsNullOrEmpty(text) || text.All(c => c == '?'))
            {
                return default(T);
            }
            var column = Definition.Columns[index];
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            object value;
            if (type == typeof(string))
            {
                value = text;
            }
            else if (type == typeof(DateTime))
            {
                if (text.All(c => c == '0'))
                {
                    return default(T);
                }
                value = DateTime.ParseExact(text, column.Length == 6 ? "HHmmss" : "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            else
            {
                var number = decimal.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                for (var i = 0; i < column.Resolution; i++)
                {
                    number /= 10;
                }
                value = Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
            }
            return (T)value;
        }

        /// <summary>Sets a column; a value that does not fit its width, or null, is written as unknown.</summary>
        public void SetData<T>(int ddi, T value)
        {
            var index = IndexOf(ddi);
            if (index < 0)
            {
                return;
            }
            var column = Definition.Columns[index];
            var text = Format(value, column);
            _values[index] = text != null && text.Length <= column.Length ? text : null;
        }

        private static string Format(object value, ColumnDefinition column)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return s.PadRight(column.Length);
                case DateTime d:
                    return d.ToString(column.Length == 6 ? "HHmmss" : "yyyyMMdd", CultureInfo.InvariantCulture);
                case TimeSpan t:
                    return new DateTime(t.Ticks % TimeSpan.TicksPerDay).ToString("HHmmss", CultureInfo.InvariantCulture);
                default:
                    var number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    for (var i = 0; i < column.Resolution; i++)
                    {
                        number *= 10;
                    }
                    return Math.Round(number).ToString("0", CultureInfo.InvariantCulture).PadLeft(column.Length);
            }
        }

        /// <summary>The line as read, or as it is written.</summary>
        public string ToAdisErrorString()
        {
            return _line ?? AdisFile.Line('V', LineStatus, Definition.EntityNumber,
                Definition.Columns.Select((c, i) => _values[i] ?? new string('?', c.Length)));
        }
    }

    public class AdisRequest
    {
        public AdisRequest(int eventNumber)
        {
            EventNumber = eventNumber;
        }

        public int EventNumber { get; }

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public void AddDdi(int ddi, int length = 0, int resolution = 0)
        {
            ColumnDefinitions.Add(new ColumnDefinition(ddi, length, resolution));
        }

        public bool Contains(int ddi)
        {
            return ColumnDefinitions.Any(c => c.Ddi == ddi);
        }
    }
}
