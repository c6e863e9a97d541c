/*
 * Stand-in for DelPro's ISO32.exe, the outside herd program's ADIS exchange tool, for runs and tests
 * on this machine. It is not DelPro and keeps no herd: run as `ISO32.exe -O <out> -f <in>`, it
 * reads the request file <in>, prints the separations it holds, and answers each request for
 * entity 000000 in <out> with the cows of ISO32.json (beside the executable): one object per cow,
 * item number to value, dates as yyyy-MM-dd.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Adis;
using Newtonsoft.Json.Linq;

namespace ISO32
{
    public static class Program
    {
        private const int CowNumber = 300001;

        public static int Main(string[] args)
        {
            var output = Argument(args, "-O");
            var input = Argument(args, "-f");
            if (output == null || input == null)
            {
                Console.Error.WriteLine("usage: ISO32.exe -O <out> -f <in>");
                return 2;
            }

            var request = new AdisFile();
            request.Open(input);
            var separations = request.GetDefinition(0);
            if (separations != null)
            {
                foreach (var line in request.GetEventsOfDefinition(separations))
                {
                    var area = separations.Columns.Last().Ddi;
                    Console.WriteLine("Separate cow {0}: {1} = {2}", line.GetData<int>(CowNumber), area, line.GetData<int>(area));
                }
            }

            var answer = new AdisFile();
            var herd = JArray.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ISO32.json")));
            foreach (var wanted in request.GetRequests().Where(r => r.EventNumber == 0))
            {
                var definition = new AdisDefinition(0, LineStatus.Normal);
                wanted.ColumnDefinitions.ForEach(c => definition.AddDdi(c.Ddi, c.Length, c.Resolution));
                answer.AddDefinition(definition);
                foreach (JObject cow in herd)
                {
                    var line = definition.CreateAdisEvent();
                    foreach (var item in cow.Properties())
                    {
                        line.SetData(int.Parse(item.Name), Value(item.Value));
                    }
                    answer.AddEvent(line);
                }
            }
            answer.WriteToFile(output);
            return 0;
        }

        private static string Argument(string[] args, string flag)
        {
            var index = Array.IndexOf(args, flag);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }

        private static object Value(JToken token)
        {
            if (token.Type == JTokenType.Integer)
            {
                return (int)token;
            }
            var text = (string)token;
            DateTime date;
            return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : text;
        }
    }
}
