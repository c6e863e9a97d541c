using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Adis;
using TaurusLib;

namespace Taupro
{
    public class Taurus : Component
    {
		private bool? _feedInParlour;
	    private Thread _runningThread;

	    public string InFile { get; set; }
	    public string OutFile { get; set; }
	    public string DumpFile { get; set; }
	    public bool ForceReadAll { get; set; }

	    public bool IsRunning
	    { 
			get { return _runningThread != null; }
	    }

	    public bool IsGea()
	    {
		    var number = ServiceManager.Current.LicenseService.SerialNumber;
		    if (number != null && Convert.ToInt16(number.Substring(number.Length - 3)) == 767)
		    {
				return true;
			}
		    try
		    {
			    if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_GEA"))
			    {
				    return true;
				}
			}
		    catch (Exception ex)
		    {
				// Don't know if we have an option
			}

		    return false;
	    }

		private string CurrentDirectory { get { return AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar; } }
		private bool FeedInParlour
	    {
		    get
		    {
				if (!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS FEEDING"))
				{
					return false;
				}
			    try
			    {
				    if (_feedInParlour == null)
				    {
					    _feedInParlour = ServiceManager.Current.FeedPlanService.IsMilkParlorFeedingEnabled();
				    }
			    }
			    catch (Exception ex)
			    {
					_feedInParlour = false;
			    }
			    return (bool)_feedInParlour;
		    }
	    }

	    public Taurus()
	    {
			Logger.Log("Init Taupro");
			InFile = "tau_ms.2";
			OutFile = "tau_prc.2";
			DumpFile = "DUMP_PRC.2";
			ForceReadAll = false;
		    var permission = new FileIOPermission(FileIOPermissionAccess.Read, AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + InFile);
			permission.AddPathList(FileIOPermissionAccess.Read, AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "animals.csv");
			permission.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + OutFile);
			permission.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "err_prc.2");

		    try
		    {
			    permission.Demand();
		    }
		    catch (SecurityException ex)
		    {
			    Console.WriteLine(ex.Message);
		    }
	    }

	    public Taurus(IContainer container)
        {
            container.Add(this);
        }

		private void CheckTaurusLicense()
		{
			Logger.Log("Check taurus license");
			if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LOCATION"))
			{
				Logger.Log("No API location license", LogLevel.Error);
				throw new Exception("No API location license");
			}
			if (!ServiceManager.Current.LicenseService.HasApiLicenseType("LIVESTOCK"))
			{
				Logger.Log("No API livestock license", LogLevel.Error);
				throw new Exception("No API livestock license");
			}
			if (!ServiceManager.Current.LicenseService.HasApiLicenseType("CALENDAR"))
			{
				Logger.Log("No API calendar license", LogLevel.Error);
				throw new Exception("No API calendar license");
			}
			if (!ServiceManager.Current.LicenseService.HasApiLicenseType("ATTENTION"))
			{
				Logger.Log("No API attention license", LogLevel.Error);
				throw new Exception("No API attention license");
			}
			if (IsGea())
			{
				return;
			}
			if (!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS") &&
				!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS V2"))
			{
				Logger.Log("No license for taurus in Velos or taurus version out of date", LogLevel.Error);
				throw new Exception("No license for taurus in Velos or taurus version out of date");
			}
		}

	    public void ExecuteTaurus()
	    {
			if (IsRunning)
			{
				return;
			}
		    CheckTaurusLicense();
			Logger.Log("Execute normal taurus");
		    _runningThread = new Thread(Execute) {IsBackground = true};
			_runningThread.Start();
	    }

		public void ExecuteCsv(bool attentionOnly, bool activity, bool eating, bool rumination)
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Log("Execute taurus csv");
			_runningThread = new Thread(ExecuteCsvFile) { IsBackground = true };
			var setting = new Setting { Activity = activity, Eating = eating, Rumination = rumination, Attention = attentionOnly };
			_runningThread.Start(setting);
		}

		public void GenerateMs()
	    {
		    if (IsRunning)
		    {
			    return;
		    }
		    CheckTaurusLicense();
		    Logger.Log("Generating  ms file");
		    _runningThread = new Thread(GenerateMsFile) {IsBackground = true};
		    _runningThread.Start(); 
	    }

		public void ExecuteDump()
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Log("Execute dump");
			_runningThread = new Thread(ExecuteTaurusDump) { IsBackground = true };
			_runningThread.Start();
		}

	    public void ExecuteMoveResponder()
	    {
			if (IsRunning)
			{
				return;
			}
			_runningThread = new Thread(MoveResponder) { IsBackground = true };
			_runningThread.Start(null);
	    }

	    public void ExecuteDelpro(bool delpro, bool separate)
	    {
		    if (IsRunning)
		    {
			    return;
		    }
			CheckTaurusLicense();
		    CheckDelavalLicense();
		    var setting = new Setting { Activity = false, Eating = false, Rumination = false, Separate = separate, Delpro = delpro};
			Logger.Log("Execute delpro");
			_runningThread = new Thread(ExecuteTaurusDelpro) { IsBackground = true };
			_runningThread.Start(setting);
	    }

		public void ExecuteExternalList(string command)
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Log("Execute dump");
			_runningThread = new Thread(ExecuteTaurusExternalList) { IsBackground = true };
			_runningThread.Start(command);
		}

		private class Setting
		{
			public bool Attention;
			public bool Activity;
			public bool Eating;
			public bool Rumination;
			public bool Delpro;
			public bool Separate;
		}

		private void Execute()
		{
			try
			{
				CheckTaurusLicense();
				GenerateDump();
				var commands = new TaurusMsReader(IsGea(), TaurusProgress.Current).ImportAdisFile(CurrentDirectory + InFile, FeedInParlour, CowInformationProcessor.BuildCowList());
				AdisFile adisFile = new AdisFile();
				new TaurusPrcWriter(ForceReadAll, FeedInParlour, TaurusProgress.Current).ExportFile(adisFile, commands, CowInformationProcessor.BuildCowList());
				adisFile.WriteToFile(CurrentDirectory + OutFile);
			}
			catch (Exception ex)
			{
				Logger.Log("Export file interrupted: " + ex.Message + ", " + ex.StackTrace, LogLevel.Error);
				TaurusProgress.Current.State = State.Failure;
				return;
			}
			if (!TaurusProgress.Current.State.Equals(State.Cancelled))
			{
				if (!TaurusProgress.Current.State.Equals(State.CannotTransmit))
				{
					TaurusProgress.Current.State = State.Success;
				}
			}
		}

	    private void GenerateMsFile()
	    {
		    try
		    {
			    GenerateDump();
			    AdisFile adisFile = new AdisFile();
				new TaurusMsWriter(TaurusProgress.Current).WriteToFile(adisFile, CowInformationProcessor.BuildCowList(), FeedInParlour);
			    adisFile.WriteToFile(CurrentDirectory + InFile);
		    }
			catch (Exception ex) { }
			TaurusProgress.Current.State = State.Success;
		}

		private void MoveResponder(object o)
		{
			var cows = CowInformationProcessor.BuildCowList();
			new MoveResponder(TaurusProgress.Current).MoveResponders(cows);
			TaurusProgress.Current.State = State.Success;
		}

		private void ExecuteCsvFile(object o)
		{
			GenerateDump();
			var eating = CheckEatingLicense();
			var activity = CheckActivityLicense();
			var rumination = CheckRuminationLicense();
			var setting = (Setting)o;
			var cows = CowInformationProcessor.BuildCowList();
			
			if (!setting.Activity && !setting.Eating && !setting.Rumination && !setting.Attention)
		    {
			    new CsvAnimalReader(TaurusProgress.Current).ReadCsv(IsGea(), cows);
			    new CsvResponderWriter().Export(cows);
			}

			if (setting.Attention || !setting.Activity && !setting.Eating && !setting.Rumination)
			{
				new CsvAttentionWriter().Export(IsGea());
			}

			if (setting.Eating)
			{
				if (eating)
				{
					new CsvEatingWriter(TaurusProgress.Current).Export(cows);
				}
				else
				{
					Logger.Log("No eating license, cannot create eating file", LogLevel.Error);
				}
			}
			if (setting.Activity)
			{
				if (activity)
				{
					new CsvHeatWriter(TaurusProgress.Current).Export(cows);
				}
				else
				{
					Logger.Log("No activity license, cannot create activity file", LogLevel.Error);
				}
			}
			if (setting.Rumination)
			{
				if (rumination)
				{
					new CsvRuminationWriter(TaurusProgress.Current).Export(cows);
				}
				else
				{
					Logger.Log("No rumination license, cannot create rumination file", LogLevel.Error);
				}
			}
			TaurusProgress.Current.State = State.Success;
		}

		private void ExecuteTaurusDelpro(object o)
		{
			var setting = (Setting)o;
			TaurusProgress.Current.State = State.Busy;
			var cows = CowInformationProcessor.BuildCowList();
			String directory = @"C:\DelPro\ISONEDAP";
			CheckTaurusLicense();
		    CheckDelavalLicense();
			var delaval = new DelavalExchange(TaurusProgress.Current);
			delaval.WriteInputFileForDelpro(directory, setting.Delpro, setting.Separate); 
			delaval.ExecuteDelaval(directory);
			if (setting.Delpro)
			{
				delaval.ImportDelproAnimalsFromFile(directory, cows);
			}
			TaurusProgress.Current.State = State.Success;
		}

		private void ExecuteTaurusExternalList(object o)
		{
			String[] temp = ((String) o).Split(' ');
			if (temp.Length == 2)
			{
				new CsvExternalListWriter().UpdateFile(Convert.ToInt16(temp[0]), temp[1]);
			}
			TaurusProgress.Current.State = State.Success;
		}

		private bool CheckEatingLicense()
		{
			try
			{
				return ServiceManager.Current.LicenseService.HasApiLicenseType("EATING");
			}
			catch (Exception ex) { }
			return false;
		}

		private bool CheckActivityLicense()
		{
			try
			{
				return ServiceManager.Current.LicenseService.HasApiLicenseType("ACTIVITY");
			}
			catch (Exception ex) { }
			return false;
		}

		private static bool CheckRuminationLicense()
		{
			try
			{
				return ServiceManager.Current.LicenseService.HasApiLicenseType("RUMINATION");
			}
			catch (Exception ex) { }
			return false;
		}

		private void CheckDelavalLicense()
		{
			Logger.Log("Check taurus license");
			if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_DELPRO"))
			{
				return;
			}
			Logger.Log("No license for Delpro in Velos", LogLevel.Error);
			throw new Exception("No license for Delpro in Velos");
		}

		private void ExecuteTaurusDump()
		{
			GenerateDump();
			AdisFile adisFile = new AdisFile();
			new TaurusPrcWriter(true, FeedInParlour, TaurusProgress.Current).ExportFile(adisFile, new List<AdisRequest>(), CowInformationProcessor.BuildCowList());
			adisFile.WriteToFile(CurrentDirectory + OutFile);
			TaurusProgress.Current.State = State.Success;
		}

		private void GenerateDump()
		{
			AdisFile dumpFile = new AdisFile();
			TaurusDumpGenerator.GenerateDump(dumpFile);
			dumpFile.WriteToFile(CurrentDirectory + DumpFile);
		}

		protected override void Dispose(bool disposing)
		{
		    ServiceManager.Current.Dispose();
			base.Dispose(disposing);
		}
	}
}
