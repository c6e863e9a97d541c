/*
 * Turns the command-line arguments into flags and values for the jobs. Parse walks the array once
 * and looks only at tokens that begin with "/", comparing them in lower case, so "/CSV" and "/csv"
 * match alike. Unknown options and stray tokens are ignored. Every job option except /ms and /d
 * clears ReadMs, which starts true. Fields are never reset, so a second Parse call adds to the
 * first.
 */
using System;

namespace TaurusLib
{
    public class CommandLineParser
    {
        public Uri VelosUrl
        {
            get
            {
                return _velosUrl;
            }
        }

        public string UserName
        {
            get
            {
                return _username;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
        }

        /// <summary>
        /// True unless an option that clears it was parsed; /ms, /d, /log and /hide leave it true.
        /// </summary>
        public bool ReadMs
        {
            get
            {
                return _readMs;
            }
        }

        public bool GenerateMs
        {
            get
            {
                return _generateMs;
            }
        }

        public bool Dump
        {
            get
            {
                return _dump;
            }
        }
        public bool Csv
        {
            get
            {
                return _csv;
            }
        }

        public bool DeLaval
        {
            get
            {
                return _delaval;
            }
        }

        public bool Responder1to2
        {
            get
            {
                return _responder_1to2;
            }
        }

        public bool SeparateDelpro
        {
            get
            {
                return _separateDelpro;
            }
        }
        public bool Activity
        {
            get
            {
                return _activity;
            }
        }

        public bool Eating
        {
            get
            {
                return _eating;
            }
        }

        public bool Rumination
        {
            get
            {
                return _rumination;
            }
        }

        public bool CsvAttention
        {
            get
            {
                return _csvAttention;
            }
        }

        /// <summary>
        /// The two arguments after /externallist, joined by one space, or null when fewer than two
        /// follow.
        /// </summary>
        public string ExternalList
        {
            get
            {
                return _externalList;
            }
        }

        public bool HiddenForm
        {
            get
            {
                return _hiddenForm;
            }
        }

        public bool LogInfo
        {
            get
            {
                return _log;
            }
        }

        /// <summary>
        /// Starts true so that a bare command line selects the default job.
        /// </summary>
        private bool _readMs = true;
        private bool _generateMs;
        private bool _dump;
        private bool _csv;
        private bool _activity;
        private bool _eating;
        private bool _rumination;
        private bool _csvAttention;
        private string _externalList;
        private bool _delaval;
        private bool _separateDelpro;
        private bool _responder_1to2;

        private string _username;
        private string _password;
        private Uri _velosUrl;
        private bool _hiddenForm;
        private bool _log;

        public void Parse(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Tokens without a leading slash are skipped here, including the values that
                // /externallist reads without advancing i.
                if (args[i].StartsWith("/"))
                {
                    // The ifs are not chained with else, so each token is tested against every
                    // option in turn.
                    if (args[i].ToLower() == "/ms")
                    {
                        _generateMs = true;
                    }
                    if (args[i].ToLower() == "/log")
                    {
                        _log = true;
                    }

                    if (args[i].ToLower() == "/d")
                    {
                        _dump = true;
                    }

                    if (args[i].ToLower() == "/csv")
                    {
                        _csv = true;
                        _readMs = false;
                    }

                    if (args[i].ToLower() == "/activity")
                    {
                        _activity = true;
                        _readMs = false;
                    }

                    if (args[i].ToLower() == "/eating")
                    {
                        _eating = true;
                        _readMs = false;
                    }

                    if (args[i].ToLower() == "/rumination")
                    {
                        _rumination = true;
                        _readMs = false;
                    }

                    if (args[i].ToLower() == "/attention")
                    {
                        _csvAttention = true;
                        _readMs = false;
                    }

                    if (args[i].ToLower() == "/attentions")
                    {
                        _csvAttention = true;
                        _readMs = false;
                    }

                    // Needs two more tokens. With args of length 3 and i = 0, 0 < 1 holds and
                    // ExternalList becomes args[1] + " " + args[2]. i is not advanced, so the loop
                    // visits those tokens again, and one starting with "/" is also read as an
                    // option. ReadMs is cleared even when the values are missing.
                    if (args[i].ToLower() == "/externallist")
                    {
                        _readMs = false;
                        if (i < args.Length - 2)
                        {
                            _externalList = args[i + 1] + " " + args[i + 2];
                        }
                    }
                    // The value is taken only when a token follows, so a trailing /user is
                    // ignored. ++i consumes that value, and the checks later in this pass then
                    // test it, so a value such as "/password" is both the user name and the next
                    // option.
                    if (args[i].ToLower() == "/user" && i < args.Length - 1)
                    {
                        _username = args[++i];
                    }
                    if (args[i].ToLower() == "/password" && i < args.Length - 1)
                    {
                        _password = args[++i];
                    }
                    if (args[i].ToLower() == "/url" && i < args.Length - 1)
                    {
                        // new Uri throws UriFormatException for a relative or malformed address,
                        // and that ends Parse.
                        _velosUrl = new Uri(args[++i]);
                    }
                    if (args[i].ToLower() == "/hide")
                    {
                        _hiddenForm = true;
                    }

                    if (args[i].ToLower() == "/delpro")
                    {
                        _delaval = true;
                        _readMs = false;
                    }
                    if (args[i].ToLower() == "/separate_delpro")
                    {
                        _separateDelpro = true;
                        _readMs = false;
                    }
                    // Clears ReadMs like the other job options.
                    if (args[i].ToLower() == "/responder_1to2")
                    {
                        _readMs = false;
                        _responder_1to2 = true;
                    }
                }
            }
        }
    }
}
