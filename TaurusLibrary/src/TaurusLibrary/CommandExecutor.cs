/*
 * Runs the program's import and export commands against fixed-name files in the application's base
 * directory, plus a separate directory chosen on the command line. Each public method first checks
 * licences and options on the licence manager and parser. It then writes a dump file, runs one or
 * more reader or writer objects over a cow list from CowInfoProcessor, and sets the shared
 * ITaurusState to Done only when every step reports success. On any failed step the method returns
 * early and leaves the state as it stood. The constructor also demands file access for every fixed
 * name before any command runs.
 */
using com.obrovan.agri.services.livestock;
using System.IO;
using System.Security.Permissions;
using System.Collections.Generic;
using System;
using TaurusLibrary.Domain;
using TaurusLibrary.Adis;
using TaurusLibrary.Csv;
using Adis;
using TaurusLibrary.IxleRa;


namespace TaurusLibrary
{
    public class CommandExecutor
    {
        /// <summary>
        /// Bare file names; every one except the external list file is resolved through GetPath, so
        /// callers never see full paths.
        /// </summary>
        private const string InFile = "tau_ms.2";
        private const string OutFile = "tau_prc.2";
        private const string DumpFile = "DUMP_PRC.2";
        private const string AnimalsFile = "animals.csv";
        private const string RespondersFile = "responders.csv";
        private const string AttentionsFile = "attentions.csv";
        private const string ActivityFile = "activity.csv";
        private const string EatingFile = "eating.csv";
        private const string MilkingFile = "milking.csv";
        private const string RuminationFile = "rumination.csv";
        private readonly IServiceManager _serviceManager;
        private readonly ILicenseManager _licenseManager;
        /// <summary>
        /// Built in the constructor from the same service, licence and state objects; each command
        /// asks it for a cow list through BuildCowList.
        /// </summary>
        private readonly CowInfoProcessor _processor;
        private readonly CommandLineParser _parser;
        private readonly ITaurusState _state;

        public CommandExecutor(IServiceManager serviceManager, ILicenseManager licenseManager, CommandLineParser parser, ITaurusState state)
        {
            _serviceManager = serviceManager;
            _licenseManager = licenseManager;
            _parser = parser;
            _state = state;
            _processor = new CowInfoProcessor(serviceManager, licenseManager, state);
            // Runs on every construction, so the permission demand happens before any command
            // method can be called.
            SetPermissions();
        }

        /// <summary>
        /// Makes a <see cref="FileIOPermission"/> object with correct permissions and demands it.
        /// </summary>
        private static void SetPermissions()
        {
            var filePermissions = new FileIOPermission(FileIOPermissionAccess.Read, GetPath(InFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(OutFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(DumpFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(AnimalsFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(RespondersFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(AttentionsFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(ActivityFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(EatingFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(MilkingFile));
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath(RuminationFile));
            // The error file is demanded by literal name and has no constant of its own.
            filePermissions.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, GetPath("err_prc.2"));
            // A failed demand is logged and swallowed, so the constructor still completes and
            // commands run as if access had been granted.
            try
            {
                filePermissions.Demand();
            }
            catch (System.Security.SecurityException ex)
            {
                Logger.Error(ex, "Incorrect file permissions");
            }
        }

        /// <summary>
        /// Write Adis styled file.
        /// </summary>
        public void WriteDump()
        {
            // The dump is written first and its result is ignored, so a failed dump does not stop
            // the export below.
            GenerateDump();
            var filepath = GetPath(OutFile);
            // Passes true and an empty request list; ExecuteMs passes false and the requests read
            // from the input file instead.
            var adisWriter = new AdisPrcWriter(_serviceManager, _licenseManager, _state, true, new List<AdisRequest>());
            // Done is set only on a successful export; on failure the state is left as it was.
            // This command checks no licence at all.
            if (!adisWriter.Export(filepath, _processor.BuildCowList()))
            {
                return;
            }
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Write Adis styled file but only commands.
        /// </summary>
        public void WriteMs()
        {
            // Both tests must fail to block the command. The header check passing, or HasTaurus
            // being true, is enough to continue.
            if (!CheckGeaMsHeader() && !_licenseManager.HasTaurus)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }
            GenerateDump();
            var filepath = GetPath(InFile);
            var adisWriter = new AdisMsWriter(_serviceManager, _licenseManager, _state);
            if (!adisWriter.Export(filepath, _processor.BuildCowList()))
            {
                return;
            }
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Read Adis styled file.
        /// </summary>
        public void ExecuteMs()
        {
            if (!CheckGeaMsHeader() && !_licenseManager.HasTaurus)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }

            GenerateDump();
            var filepath = GetPath(InFile);
            var adisReader = new AdisMsReader(_serviceManager, _licenseManager, _state);

            // The import and the export each call BuildCowList separately, so each works on its
            // own list rather than a shared one.
            if (!adisReader.Import(filepath, _processor.BuildCowList()))
            {
                return;
            }

            filepath = GetPath(OutFile);

            // Falls back to an empty list so the writer never receives null when the reader
            // collected no requests.
            var requests = adisReader.RequestedEvents ?? new List<AdisRequest>();
            var adisWriter = new AdisPrcWriter(_serviceManager, _licenseManager, _state, false, requests);
            if (!adisWriter.Export(filepath, _processor.BuildCowList()))
            {
                return;
            }

            _state.SetState(State.Done);
        }

        /// <summary>
        /// Export csv file.
        /// </summary>
        public void WriteCsv()
        {
            // Unlike the other ADIS and CSV commands, only HasTaurus is accepted here and no dump
            // is written.
            if (!_licenseManager.HasTaurus)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }

            var filepath = GetPath(AnimalsFile);
            var csvWriter = new CsvAnimalWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
            if (!csvWriter.Export(filepath, _processor.BuildCowList()))
            {
                return;
            }
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Read csv file.
        /// </summary>
        public void ExecuteCsv()
        {
            if (!CheckGeaCsvHeader() && !_licenseManager.HasTaurus)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }
            GenerateDump();
            // One list instance is built once and passed to every reader and writer below.
            var tauCows = _processor.BuildCowList();

            // The animal import and responder export run only when no data flag is set. The
            // default run reads animals, writes responders, then writes attentions.
            if (!_parser.Attention && !_parser.Activity && !_parser.Eating && !_parser.Milking && !_parser.Rumination)
            {
                var filepath = GetPath(AnimalsFile);
                var csvReader = new CsvAnimalReader(_serviceManager, _licenseManager, _state);
                if (!csvReader.Import(filepath, tauCows))
                {
                    return;
                }

                filepath = GetPath(RespondersFile);
                var responderWriter = new CsvResponderWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
                if (!responderWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }

            // && binds tighter than ||, so this reads as Attention || (no other data flag). For
            // example, Attention plus Milking writes attentions then milking, while Activity alone
            // skips attentions.
            if (_parser.Attention || !_parser.Activity && !_parser.Eating && !_parser.Milking && !_parser.Rumination)
            {
                var filepath = GetPath(AttentionsFile);
                var attentionWriter = new CsvAttentionWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
                if (!attentionWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }

            if (_parser.Activity)
            {
                var filepath = GetPath(ActivityFile);
                var activityWriter = new CsvActivityWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
                // Each block returns on failure, so later files are not written and Done is never
                // set.
                if (!activityWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }
            
            if (_parser.Eating)
            {
                var filepath = GetPath(EatingFile);
                var eatingWriter = new CsvEatingWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
                if (!eatingWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }

            if (_parser.Milking)
            {
                var filepath = GetPath(MilkingFile);
                // Pounds and Fahrenheit are passed only to the milking writer; no other writer
                // here receives unit options.
                var milkingWriter = new CsvMilkingWriter(_serviceManager, _licenseManager, _state, _parser.Pounds, _parser.Fahrenheit, _parser.CsvHeaders);
                if (!milkingWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }

            if (_parser.Rumination)
            {
                var filepath = GetPath(RuminationFile);
                var ruminationWriter = new CsvRuminationWriter(_serviceManager, _licenseManager, _state, _parser.CsvHeaders);
                if (!ruminationWriter.Export(filepath, tauCows))
                {
                    return;
                }
            }
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Export to deLaval
        /// </summary>
        public void ExecuteDeLaval()
        {
            // Both licences are required here, whereas the ADIS and CSV commands accept either the
            // header check or HasTaurus.
            if (!_licenseManager.HasTaurus || !_licenseManager.HasDeLaval)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }

            if (!_parser.DelProSeparationOptions.Validate())
            {
                _state.SetState(State.Failed);
                return;
            }

            // ReadCow is set before the input file is written, so it is the state left behind if
            // the export fails.
            _state.SetState(State.ReadCow);
            var filepath = Path.Combine(_parser.DeLavalDirectory, "delpro.in");
            var deLavalWriter = new IxleRaWriter(_serviceManager, _licenseManager, _state, _parser.DeLaval, _parser.DelProSeparationOptions);

            // The writer receives an empty cow list, and a failed export stops the run before the
            // helper is executed.
            if (!deLavalWriter.Export(filepath, new List<Cow>()))
            {
                return;
            }

            DeLavalHelper.ExecuteDeLaval(_parser.DeLavalDirectory);

            // Only when the DeLaval flag is set is the output file read back into a cow list;
            // otherwise Done follows directly after the helper.
            if (_parser.DeLaval)
            {
                filepath = Path.Combine(_parser.DeLavalDirectory, "delpro.out");
                var deLavalReader = new DeLavalReader(_serviceManager, _licenseManager, _state, _parser.Responder2);
                if (!deLavalReader.Import(filepath, _processor.BuildCowList()))
                {
                    return;
                }
            }

            _state.SetState(State.Done);
        }

        /// <summary>
        /// Imports an external list text file to Taurus.
        /// </summary>
        public void ExecuteExternalList()
        {
            if (!_licenseManager.HasTaurus || !_licenseManager.HasExternalList)
            {
                _state.SetState(State.MissingLicenses);
                return;
            }

            // Path.Combine returns the second argument as is when it is rooted, so an absolute
            // file name bypasses the base directory.
            var filepath = GetPath(_parser.ExternalListFilename);
            var externalListUpdater =
                new CsvExternalListUpdater(_serviceManager, _licenseManager, _state, _parser.ExternalListNumber);

            if (!externalListUpdater.Import(filepath, new List<Cow>()))
            {
                return;
            }
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Checks no licence and ignores any outcome of the move, so Done is always set once
        /// MoveResponders returns.
        /// </summary>
        public void MoveResponders()
        {
            var responderMover = new ResponderMover(_serviceManager, _state);
            responderMover.MoveResponders(_processor.BuildCowList());
            _state.SetState(State.Done);
        }

        /// <summary>
        /// Writes with an empty cow list and discards the Export result, so callers cannot tell
        /// whether the dump succeeded.
        /// </summary>
        private void GenerateDump()
        {
            var filepath = GetPath(DumpFile);
            var adisWriter = new AdisDumpWriter(_serviceManager,_licenseManager, _state);
            adisWriter.Export(filepath, new List<Cow>());
        }

        /// <summary>
        /// Uses the AppDomain base directory rather than the current working directory, so results
        /// do not depend on where the process was started.
        /// </summary>
        private static string GetPath(string filename)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename);
        }

        /// <summary>
        /// Whether a GEA header exists.
        /// </summary>
        /// <returns>Returns true of a file with a GEA header was merged into tau_ms.2</returns>
        protected virtual bool CheckGeaMsHeader()
        {
            // Without IsGea, the header is never inspected and the input file is never opened.
            if (!_licenseManager.IsGea)
            {
                return false;
            }

            var geaFile = new AdisFile();
            // Any exception while opening, such as a missing or unreadable input file, counts as
            // "no header" rather than failing the command.
            try
            {
                geaFile.Open(GetPath(InFile));
            }
            catch
            {
                return false;
            }
            return AdisHelper.HasGeaHeader(geaFile);
        }

        /// <summary>
        /// Needs no file access and is true only when both IsGea and HasGeaCode hold.
        /// </summary>
        private bool CheckGeaCsvHeader()
        {
            return _licenseManager.IsGea && _licenseManager.HasGeaCode;
        }
    }
}
