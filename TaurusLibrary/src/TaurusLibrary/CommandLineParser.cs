/*
 * Turns command-line arguments of the form /name, each followed by a fixed number of values, into
 * settings properties, a license call and a logging switch. Parse walks the array with a shared
 * index. ParseArgument finds the table entry whose name or alias matches, checks that enough
 * values follow, runs the entry's handler with the index of its first value, and advances past
 * those values. Handlers take the parser as a parameter and write its properties directly, several
 * of them setting more than one flag. Bad arguments are logged and skipped, and help is printed
 * once after the whole array has been processed.
 */
using com.obrovan.agri.services.livestock;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using TaurusLibrary.Domain;
using System.IO;
using TaurusLibrary.IxleRa;

namespace TaurusLibrary
{
    public class CommandLineParser
    {
        /// <summary>
        /// Only the gea option's handler uses this.
        /// </summary>
        private readonly ILicenseManager _licenseManager;

        public Uri VelosUrl { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool HiddenForm { get; private set; }
        public bool Dump { get; private set; }
        public bool GenerateMs { get; private set; }
        public bool Csv { get; private set; }
        public bool CsvHeaders { get; private set; }
        public bool Attention { get; private set; }
        public bool Activity { get; private set; }
        public bool Eating { get; private set; }
        public bool Milking { get; private set; }
        public bool Pounds { get; private set; }
        public bool Fahrenheit { get; private set; }
        public bool Rumination { get; private set; }
        public bool Responder1To2 { get; private set; }
        public int ExternalListNumber { get; private set; }
        public string ExternalListFilename { get; private set; }
        public bool DeLaval { get; private set; }
        public bool Responder2 { get; private set; }
        /// <summary>
        /// Default folder, replaced only when delpro_directory names a directory that exists.
        /// </summary>
        public string DeLavalDirectory { get; private set; } = @"C:\DelPro\ISONEDAP";
        /// <summary>
        /// Getter-only: the separation handlers change this one instance in place.
        /// </summary>
        public IxleRaWriter.DelProSeparationOptions DelProSeparationOptions { get; } =
            new IxleRaWriter.DelProSeparationOptions();

        public CommandLineParser(ILicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
        }

        /// <summary>
        /// Parses array of string arguments into properties for main class to consume.
        /// </summary>
        /// <param name="args"></param>
        public void Parse(string[] args)
        {
            // The &= keeps the loop going after a failure, so every argument is still checked and
            // logged. It ends false if at least one argument failed.
            var valid = true;
            var argumentCount = args.Length;
            var index = 0;
            // Terminates because ParseArgument always advances index by at least one, even when it
            // rejects the token.
            while (index < argumentCount)
            {
                valid &= ParseArgument(args, ref index);
            }

            if (!valid)
            {
                PrintHelp();
            }
        }

        /// <summary>
        /// Consumes args[index] as an option name plus that option's values. Returns false without
        /// running any handler for a missing slash, an unknown name or too few values.
        /// </summary>
        private bool ParseArgument(string[] args, ref int index)
        {
            var input = args[index];
            // Advanced before any check, so a rejected token is simply skipped. For example, with
            // {"dump", "/ms"}, "dump" is rejected and "/ms" is then parsed normally.
            index++;
            if (!input.StartsWith("/"))
            {
                Logger.Warn("Expected a `/' before command line argument, got `{0}'", input);
                return false;
            }

            // Match drops the first character and lowercases the rest, so "/Dump", "/DUMP" and
            // "/d" all reach the dump option.
            if (!_options.Any(opt => opt.Match(input)))
            {
                Logger.Error("Unknown command line argument: {0}", input);
                return false;
            }

            // Cannot yield the default struct here, because the Any check above already proved
            // that a match exists.
            var option = _options.FirstOrDefault(opt => opt.Match(input));

            // Here index points at the option's first value. With args {"/url"}: index is 1 and
            // NumArgs is 1, so 2 > 1 rejects it, and the loop then ends because index equals the
            // length.
            if (index + option.NumArgs > args.Length)
            {
                Logger.Warn("Expected {0} arguments for command {1}", option.NumArgs, option.Command);
                return false;
            }

            // Exceptions thrown by a handler are not caught here and leave Parse. Examples are
            // Convert.ToInt32 on a non-numeric area or new Uri on a malformed url.
            option.OnOptionExecuted(this, args, index);
            index += option.NumArgs;
            return true;
        }

        /// <summary>
        /// Kept as an instance field whose handlers take the parser as a parameter, because a field
        /// initializer cannot reference this. The trailing strings of each entry name its values
        /// and fix how many tokens follow the option.
        /// </summary>
        private readonly CommandLineOption[] _options =
        {
            new CommandLineOption("help",
                "Show the command line parser help page",
                (parser, _, _) => parser.PrintHelp()),
            new CommandLineOption("url",
                "The url of the Velos web page",
                (parser, args, index) => parser.VelosUrl = new Uri(args[index]),
                "velos url"),
            new CommandLineOption("username", "user",
                "The username of the Velos web page",
                (parser, args, index) => parser.Username = args[index],
                "velos username"),
            new CommandLineOption("password",
                "The password of the Velos web page",
                (parser, args, index) => parser.Password = args[index],
                "velos password"),
            new CommandLineOption("gea",
                "Login with GEA",
                (parser, args, index) => parser._licenseManager.TrySetGea(args[index]),
                "license code"),
            new CommandLineOption("log",
                "Enable info logging",
                (_, _, _) => Logger.LogInfo = true),
            new CommandLineOption("hide",
                "Hide the dialog box",
                (parser, _, _) => parser.HiddenForm = true),
            new CommandLineOption("dump", "d",
                "Generate a dump file",
                (parser, _, _) => parser.Dump = true),
            new CommandLineOption("ms",
                "Generate an ms file",
                (parser, _, _) => parser.GenerateMs = true),
            new CommandLineOption("csv",
                "Import animals.csv and export responders.csv",
                (parser, _, _) => parser.Csv = true),
            new CommandLineOption("headers", "header",
                "Write headers to the CSV files",
                (parser, _, _) => parser.CsvHeaders = true),
            new CommandLineOption("attention", "attentions",
                "Export attention.csv",
                (parser, _, _) => { parser.Csv = true; parser.Attention = true; }),
            new CommandLineOption("activity",
                "Export activity.csv",
                (parser, _, _) => { parser.Csv = true; parser.Activity = true; }),
            new CommandLineOption("eating",
                "Export eating.csv",
                (parser, _, _) => { parser.Csv = true; parser.Eating = true; }),
            new CommandLineOption("milk", "milking",
                "Export milking.csv",
                (parser, _, _) => { parser.Csv = true; parser.Milking = true; }),
            new CommandLineOption("pounds",
                "Convert milk yields to pounds",
                (parser, _, _) => parser.Pounds = true),
            new CommandLineOption("fahrenheit",
                "Convert milk temperatures to fahrenheit",
                (parser, _, _) => parser.Fahrenheit = true),
            new CommandLineOption("imperial",
                "Convert milk yields and temperates to pounds and fahrenheit",
                (parser, _, _) => parser.Pounds = parser.Fahrenheit = true),
            new CommandLineOption("rumination",
                "Export rumination.csv",
                (parser, _, _) => { parser.Csv = true; parser.Rumination = true; }),
            new CommandLineOption("responder_1to2",
                "Move all responders from first to second index",
                (parser, _, _) => parser.Responder1To2 = true),
            new CommandLineOption("externallist",
                "Import external list file",
                (parser, args, index) =>
                            {
                                // Takes two values: the list number at index and the filename
                                // directly after it.
                                parser.ExternalListNumber = Convert.ToInt32(args[index]);
                                parser.ExternalListFilename = args[index + 1];
                            }, "list number", "filename"),
            new CommandLineOption("delpro_directory",
                @"Select the folder in which the DelPro executable is located. To select the same folder as the Taurus executable, use a dot (e.g. '/delpro_directory .')",
                (parser, args, index) =>
                    {
                        // A path that does not exist is logged and ignored, keeping the default or
                        // an earlier accepted directory. The path is stored as given, not made
                        // absolute.
                        if (Directory.Exists(args[index]))
                        {
                            parser.DeLavalDirectory = args[index];
                        }
                        else
                        {
                            Logger.Error("Not a directory: '{0}', using default DelPro directory", args[index]);
                        }
                    }, "directory"),
            new CommandLineOption("delpro",
                "Create and execute a DeLaval file",
                (parser, _, _) => parser.DeLaval = true),
            new CommandLineOption("delpro2",
                "Create and execute a DeLaval file with responder 2",
                (parser, _, _) =>
                    {
                        parser.DeLaval = true;
                        parser.Responder2 = true;
                    }),
            new CommandLineOption("separate_delpro",
                "Write separation information to DeLaval",
                (parser, _, _) => parser.DelProSeparationOptions.Separate = true),
            new CommandLineOption("delpro_vms",
                "Sort attentions into DeLaval Robotic installations running DelPro VMS",
                (parser, _, _) => parser.DelProSeparationOptions.SeparateVms = true),
            new CommandLineOption("heat_area", "heat_group",
                "Set the area for heat attentions",
                (parser, args, index) => parser.DelProSeparationOptions.HeatArea = Convert.ToInt32(args[index]), "heat area"),
            new CommandLineOption("health_area", "health_group",
                "Set the area for health attentions",
                (parser, args, index) => parser.DelProSeparationOptions.HealthArea = Convert.ToInt32(args[index]), "health area")
        };

        /// <summary>
        /// One table entry: its name, an optional alias, help text, value names and the handler
        /// that applies them.
        /// </summary>
        private readonly struct CommandLineOption
        {
            public readonly string Command;
            public readonly string[] Arguments;
            public readonly string Help;
            public readonly Action<CommandLineParser, string[], int> OnOptionExecuted;
            private readonly string _alias;
            /// <summary>
            /// Zero for options declared without value names, since the params array is then empty.
            /// </summary>
            public int NumArgs => Arguments.Length;

            public CommandLineOption(string command, string alias, string help,
                Action<CommandLineParser, string[], int> onOptionExecuted, params string[] arguments)
            {
                Command = command;
                Arguments = arguments;
                Help = help;
                OnOptionExecuted = onOptionExecuted;
                _alias = alias;
            }

            public CommandLineOption(string command, string help,
                Action<CommandLineParser, string[], int> onOptionExecuted, params string[] arguments)
            {
                Command = command;
                Arguments = arguments;
                Help = help;
                OnOptionExecuted = onOptionExecuted;
                // Options without an alias use an empty string, so only the command name is
                // compared.
                _alias = "";
            }

            public bool Match(string input)
            {
                // All commands and aliases in the table are lowercase, so lowercasing the input
                // makes matching case-insensitive.
                input = input.Remove(0, 1).ToLower();
                return Command == input || _alias == input;
            }
        }

        /// <summary>
        /// Prints each option's primary name with its value placeholders, for example "
        /// /externallist &lt;list number&gt; &lt;filename&gt;: Import external list file". Aliases
        /// are not shown.
        /// </summary>
        private void PrintHelp()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Command line arguments help:");

            foreach (var op in _options)
            {
                sb.Append("  /");
                sb.Append(op.Command);
                foreach (var arg in op.Arguments)
                {
                    sb.AppendFormat(" <{0}>", arg);
                }
                sb.Append(": ");
                sb.AppendLine(op.Help);
            }

            Console.Write(sb.ToString());
        }
    }
}
