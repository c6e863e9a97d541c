using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using TaurusLib;
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.interfacing;

namespace TauproCmd
{
    public class Taurus
    {
        readonly CommandLineParser _parser = new CommandLineParser();
        static readonly string _inFileTaurus = "tau_ms.2";

        public Taurus(string[] args)
        {
            _parser.Parse(args);
        }

        public void Run()
        {
            SetPermissions();
            if (!Connect(5))
            {
                Console.WriteLine("No connection");
                Dispose();
                return;
            }
            Console.WriteLine("Connected.");
            List<Cow> cows = CowInformationProcessor.BuildCowList();
            ExecuteReadCsvFile(cows);
            ExecuteReadMsFile(cows);
            ExecuteAttention();
            ExecuteEating(cows);
            ExecuteRumination(cows);
            ExecuteActivity(cows);
            ExecuteExternalList();
            ExecuteDeLavalFile(cows);
            ExecuteMoveResponder(cows);
            Dispose();
            Console.WriteLine("Done.");
        }

        void ExecuteReadCsvFile(List<Cow> cows)
        {
            if (!_parser.Csv) return;
            CheckTaurusLicense();
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                CsvAnimalReader csvReader = new CsvAnimalReader(new CurrentState());
                csvReader.ReadCsv(IsGea(), cows);
                CsvResponderWriter writer = new CsvResponderWriter();
                writer.Export(cows);
            }
        }

        void ExecuteReadMsFile(List<Cow> cows)
        {
            if (!_parser.ReadMs) return;
            CheckTaurusLicense();
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                TaurusMsReader taurusReader = new TaurusMsReader(IsGea(), new CurrentState());
                taurusReader.ImportAdisFile(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + _inFileTaurus, FeedInParlour, cows);
            }
        }

        void ExecuteDeLavalFile(List<Cow> cows)
        {
            string inDir = @"C:\DelPro\ISONEDAP";
            if (!_parser.DeLaval && !_parser.SeparateDelpro) return;
            CheckTaurusLicense();
            CheckDelavalLicense();
            Console.WriteLine("Starting Delpro connection.");
            if (ServiceManager.Current.DWebChannel.IsDiscovered)
            {
                DelavalExchange delavalExchange = new DelavalExchange(new CurrentState());
                delavalExchange.WriteInputFileForDelpro(inDir, _parser.DeLaval, _parser.SeparateDelpro);
                delavalExchange.ExecuteDelaval(inDir);
                if (_parser.DeLaval) delavalExchange.ImportDelproAnimalsFromFile(inDir, cows);
            }
        }

        void ExecuteExternalList()
        {
            if (_parser.ExternalList == null) return;
            if (_parser.ExternalList.Length == 0) return;
            CheckTaurusLicense();
            string[] inputParameters = _parser.ExternalList.Split(new[] {' '});
            if (inputParameters.Length == 2)
            {
                CsvExternalListWriter externalListWriter = new CsvExternalListWriter();
                externalListWriter.UpdateFile(Convert.ToInt16(inputParameters[0]), inputParameters[1]);
            }
        }

        void ExecuteMoveResponder(List<Cow> cows)
        {
            if (_parser.Responder1to2)
            {
                MoveResponder moveResponder = new MoveResponder(new CurrentState());
                moveResponder.MoveResponders(cows);
            }
        }

        void ExecuteAttention()
        {
            if (!_parser.CsvAttention) return;
            CsvAttentionWriter writer = new CsvAttentionWriter();
            writer.Export(IsGea());
        }

        void ExecuteEating(List<Cow> cows)
        {
            if (_parser.Eating)
            {
                if (CheckEatingLicense())
                {
                    CsvEatingWriter eatingWriter = new CsvEatingWriter(new CurrentState());
                    eatingWriter.Export(cows);
                }
                else
                    Logger.Log("No eating license, cannot create eating file", LogLevel.IMPORTANT);
            }
        }

        void ExecuteRumination(List<Cow> cows)
        {
            if (_parser.Rumination)
            {
                if (CheckRuminationLicense())
                {
                    CsvRuminationWriter ruminationWriter = new CsvRuminationWriter(new CurrentState());
                    ruminationWriter.Export(cows);
                }
                else
                    Logger.Log("No rumination license, cannot create rumination file", LogLevel.IMPORTANT);
            }
        }

        void ExecuteActivity(List<Cow> cows)
        {
            if (_parser.Activity)
            {
                if (CheckActivityLicense())
                {
                    CsvHeatWriter activityWriter = new CsvHeatWriter(new CurrentState());
                    activityWriter.Export(cows);
                }
                else
                    Logger.Log("No activity license, cannot create activity file", LogLevel.IMPORTANT);
            }
        }

        bool Connect(int seconds)
        {
            ServiceManager.Current.DWebChannel = DWebChannel.Create(_parser.VelosUrl, _parser.UserName, _parser.Password);
            for (int i = 0; i < seconds * 10; i++)
            {
                if (ServiceManager.Current.DWebChannel.IsDiscovered) break;
                Thread.Sleep(100);
                Console.Write(".");
            }
            return ServiceManager.Current.DWebChannel.IsDiscovered;
        }

        void Dispose()
        {
            ServiceManager.Current.Dispose();
            ServiceManager.Current.DWebChannel.Dispose();
        }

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

        bool FeedInParlour
        {
            get
            {
                if (!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING"))
                    return false;
                try
                {
                    bool? response = ServiceManager.Current.FeedPlanService.IsMilkParlorFeedingEnabled();
                    return response != null ? (bool) response : false;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        void CheckTaurusLicense()
        {
            Logger.Log("Check taurus license", LogLevel.DEBUGDETAILED);
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LOCATION"))
            {
                Logger.Log("No API location license", LogLevel.IMPORTANT);
                throw new Exception("No API location license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LIVESTOCK"))
            {
                Logger.Log("No API livestock license", LogLevel.IMPORTANT);
                throw new Exception("No API livestock license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("CALENDAR"))
            {
                Logger.Log("No API calendar license", LogLevel.IMPORTANT);
                throw new Exception("No API calendar license");
            }
            if (!ServiceManager.Current.LicenseService.HasApiLicenseType("ATTENTION"))
            {
                Logger.Log("No API attention license", LogLevel.IMPORTANT);
                throw new Exception("No API attention license");
            }
            if (IsGea() == false && 
                ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS") == false && 
                ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS V2") == false)
            {
                Logger.Log("No license for taurus in Velos or taurus version out of date", LogLevel.IMPORTANT);
                throw new Exception("No license for taurus in Velos or taurus version out of date");
            }
        }

        private void CheckDelavalLicense()
        {
            Logger.Log("Check taurus license", LogLevel.DEBUGDETAILED);
            if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_DELPRO") == false)
            {
                Logger.Log("No license for Delpro in Velos", LogLevel.IMPORTANT);
                throw new Exception("No license for Delpro in Velos");
            }
        }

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
