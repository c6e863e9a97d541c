/*
 * Runs the console version: the constructor parses the arguments, and Run connects and then calls
 * each job method in a fixed order. Each job method returns at once unless its flag is set, so one
 * invocation can run several jobs. Licence checks throw; the exception leaves Run after the
 * finally block has disposed the shared ServiceManager, so later jobs and the "Done." line are
 * skipped. Most jobs re-check IsDiscovered and are silently skipped when the channel is no longer
 * discovered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using TaurusLibrary;
using com.obrovan.dweb.interfacing;

namespace TauproCmd
{
    public class Taurus
    {
        /// <summary>
        /// One licence manager, shared by the parser and the executor.
        /// </summary>
        readonly LicenseManager _licenses;
        readonly CommandLineParser _parser;
        /// <summary>
        /// Created in Run only after a connection succeeds, so it is null before then.
        /// </summary>
        CommandExecutor _executor;
        static readonly string _inFileTaurus = "tau_ms.2";

        /// <summary>
        /// LogToConsole is set first so that logging goes to the console. Parsing here fixes every
        /// flag before Run.
        /// </summary>
        public Taurus(string[] args)
        {
            Logger.LogToConsole = true;
            _licenses = new LicenseManager(ServiceManager.Current);
            _parser = new CommandLineParser(_licenses);
            _parser.Parse(args);
        }

        public void Run()
        {
            // A failed permission demand is only printed and does not stop the run.
            SetPermissions();
            // Polls for five seconds; see Connect.
            if (!Connect(5))
            {
                Console.WriteLine("No connection");
                Dispose();
                return;
            }
            Console.WriteLine("Connected.");
            // A fresh CurrentState receives the executor's progress.
            _executor = new CommandExecutor(ServiceManager.Current, _licenses, _parser, new CurrentState());
            try
            {
                // The order matters only for failures: a licence exception in one call stops all
                // the later ones.
                ExecuteReadCsvFile();
                ExecuteReadMsFile();
                ExecuteDump();
                ExecuteGenerateMs();
                ExecuteExternalList();
                ExecuteDeLavalFile();
                ExecuteMoveResponder();
            }
            finally
            {
                Dispose();
            }
            Console.WriteLine("Done.");
        }

        /// <summary>
        /// /csv and the CSV exports (/attention, /eating, /rumination, /activity, /milk): CommandExecutor
        /// writes each file its flag names, once the licences for them are there.
        /// </summary>
        void ExecuteReadCsvFile()
        {
            if (!_parser.Csv) return;
            CheckTaurusLicense();
            // If any requested kind lacks its licence, the whole CSV export is skipped, leaving
            // only the warning from the first failing check; kinds not requested pass. Example:
            // /csv with /eating and no eating licence exports nothing.
            if (!EatingLicensed() || !RuminationLicensed() || !ActivityLicensed()) return;
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                _executor.ExecuteCsv();
            }
        }

        /// <summary>
        /// With no job flag: read tau_ms.2 and write tau_prc.2.
        /// </summary>
        void ExecuteReadMsFile()
        {
            // The default job: it runs only when none of these job flags is set.
            if (_parser.Csv || _parser.Dump || _parser.GenerateMs || _parser.ExternalListFilename != null
                || _parser.DeLaval || _parser.DelProSeparationOptions.DoSeparate || _parser.Responder1To2) return;
            CheckTaurusLicense();
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                _executor.ExecuteMs();
            }
        }

        void ExecuteDump()
        {
            if (!_parser.Dump) return;
            CheckTaurusLicense();
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                _executor.WriteDump();
            }
        }

        void ExecuteGenerateMs()
        {
            if (!_parser.GenerateMs) return;
            CheckTaurusLicense();
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                _executor.WriteMs();
            }
        }

        void ExecuteDeLavalFile()
        {
            if (!_parser.DeLaval && !_parser.DelProSeparationOptions.DoSeparate) return;
            CheckTaurusLicense();
            CheckDelavalLicense();
            Console.WriteLine("Starting Delpro connection.");
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                _executor.ExecuteDeLaval();
            }
        }

        void ExecuteExternalList()
        {
            // Runs once a list file name was given and the general licence check passes; unlike
            // the channel jobs, it is not gated on IsDiscovered.
            if (_parser.ExternalListFilename == null) return;
            CheckTaurusLicense();
            _executor.ExecuteExternalList();
        }

        void ExecuteMoveResponder()
        {
            // Needs no licence check.
            if (_parser.Responder1To2)
            {
                _executor.MoveResponders();
            }
        }

        /// <summary>
        /// True when eating was not requested. False, with a warning, only when it was requested
        /// and its licence check fails. The two methods below follow the same pattern.
        /// </summary>
        bool EatingLicensed()
        {
            if (_parser.Eating && !CheckEatingLicense())
            {
                Logger.Warn("No eating license, cannot create eating file");
                return false;
            }
            return true;
        }

        bool RuminationLicensed()
        {
            if (_parser.Rumination && !CheckRuminationLicense())
            {
                Logger.Warn("No rumination license, cannot create rumination file");
                return false;
            }
            return true;
        }

        bool ActivityLicensed()
        {
            if (_parser.Activity && !CheckActivityLicense())
            {
                Logger.Warn("No activity license, cannot create activity file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the shared channel from the command-line URL, user and password, which stay null
        /// when not given. It then polls every 100 ms for seconds * 10 rounds: 5 gives 50 polls,
        /// about five seconds, with a dot printed for each miss. The result is read once more after
        /// the loop, so a channel found during the last sleep still counts.
        /// </summary>
        bool Connect(int seconds)
        {
            ServiceManager.Current.DWebChannel = DWebChannel.Create(_parser.VelosUrl, _parser.Username, _parser.Password);
            for (int i = 0; i < seconds * 10; i++)
            {
                if (ServiceManager.Current.DWebChannel.IsDiscovered) break;
                Thread.Sleep(100);
                Console.Write(".");
            }
            return ServiceManager.Current.DWebChannel.IsDiscovered;
        }

        /// <summary>
        /// Not IDisposable. It disposes the process-wide ServiceManager.Current, whose DWebChannel
        /// Connect set.
        /// </summary>
        void Dispose()
        {
            ServiceManager.Current.Dispose();
        }

        /// <summary>
        /// Demands read access to the input file in the base directory only. A SecurityException is
        /// printed and the run continues.
        /// </summary>
        void SetPermissions()
        {
            FileIOPermission myFilePermission = new FileIOPermission(FileIOPermissionAccess.Read, AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + _inFileTaurus);
            try
            {
                myFilePermission.Demand();
            }
            catch (SecurityException s)
            {
                Console.WriteLine(s.Message);
            }
        }

        /// <summary>
        /// True when the serial number's last three characters parse to 767, or when the service
        /// reports the module option. An exception from the option query counts as false, but a
        /// serial that is too short or not numeric at its end throws from Substring or Convert to
        /// the caller.
        /// </summary>
        bool IsGea()
        {
            string serialNumber = ServiceManager.Current.LicenseService.SerialNumber;
            if (serialNumber != null && 
                Convert.ToInt16(serialNumber.Substring(serialNumber.Length - 3)) == 767) return true;
            try
            {
                if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_GEA"))
                    return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Throws at the first missing API licence type, in the order below. It then requires one
        /// of the two module licences unless IsGea() is true. Any exception propagates out of Run.
        /// </summary>
        void CheckTaurusLicense()
        {
            Logger.Info("Check taurus license");
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LOCATION"))
            {
                Logger.Warn("No API location license");
                throw new Exception("No API location license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LIVESTOCK"))
            {
                Logger.Warn("No API livestock license");
                throw new Exception("No API livestock license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("CALENDAR"))
            {
                Logger.Warn("No API calendar license");
                throw new Exception("No API calendar license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("ATTENTION"))
            {
                Logger.Warn("No API attention license");
                throw new Exception("No API attention license");
            }
            if (IsGea() == false && 
                ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS") == false && 
                ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS V2") == false)
            {
                Logger.Warn("No license for taurus in Velos or taurus version out of date");
                throw new Exception("No license for taurus in Velos or taurus version out of date");
            }
        }

        /// <summary>
        /// Requires the module option and throws without it.
        /// </summary>
        private void CheckDelavalLicense()
        {
            Logger.Info("Check taurus license");
            if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_DELPRO") == false)
            {
                Logger.Warn("No license for Delpro in Velos");
                throw new Exception("No license for Delpro in Velos");
            }
        }

        /// <summary>
        /// Exceptions from the licence service count as unlicensed. The activity and rumination
        /// checks below share this rule.
        /// </summary>
        bool CheckEatingLicense()
        {
            try
            {
                return ServiceManager.Current.LicenseService.HasApiLicenseType("EATING");
            }
            catch (Exception)
            {
            }
            return false;
        }

        bool CheckActivityLicense()
        {
            try
            {
                return ServiceManager.Current.LicenseService.HasApiLicenseType("ACTIVITY");
            }
            catch (Exception)
            {
            }
            return false;
        }

        static bool CheckRuminationLicense()
        {
            try
            {
                return ServiceManager.Current.LicenseService.HasApiLicenseType("RUMINATION");
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
