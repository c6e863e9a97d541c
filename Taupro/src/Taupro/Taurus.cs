/*
 * Runs one job at a time on a background thread, inside a component hosted by the form. Each
 * public job method returns at once while an earlier job thread is still alive. Apart from the
 * responder move, it then runs its licence checks on the caller's thread, so a missing licence
 * throws to the caller and no thread starts. Run wraps the job, which builds a fresh
 * CommandExecutor from the shared ServiceManager, the licence manager and the command-line Parser.
 * A job that throws is logged and marks TaurusProgress.Current as Failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using TaurusLibrary;
using TaurusLibrary.Domain;

namespace Taupro
{
    public class Taurus : Component
    {
	    /// <summary>
	    /// Thread of the latest job. Each Run replaces it, and IsRunning reads it to refuse
	    /// overlapping jobs.
	    /// </summary>
	    private Thread _runningThread;
	    /// <summary>
	    /// One licence manager, handed to the Parser and to every CommandExecutor so they share it.
	    /// </summary>
	    private readonly TaurusLibrary.LicenseManager _licenses = new TaurusLibrary.LicenseManager(ServiceManager.Current);

	    /// <summary>
	    /// The command line; the jobs below run the flags it holds.
	    /// </summary>
	    public CommandLineParser Parser { get; }

	    /// <summary>
	    /// The constructor sets default file names. Its file-permission demand uses the values at
	    /// construction time, so later changes to these properties are not covered by it.
	    /// </summary>
	    public string InFile { get; set; }
	    public string OutFile { get; set; }
	    public string DumpFile { get; set; }
	    public bool ForceReadAll { get; set; }

	    public bool IsRunning
	    { 
			get { return _runningThread != null && _runningThread.IsAlive; }
	    }

	    /// <summary>
	    /// True when the last three characters of the serial number parse to 767, or when the
	    /// service reports the module option named below. An exception from the option query counts
	    /// as false. A serial shorter than three characters, or one not numeric at its end, makes
	    /// Substring or Convert throw outside the try, and that exception reaches the caller.
	    /// </summary>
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

	    /// <summary>
	    /// Sets the default file names, then demands read access to the input file and animals.csv
	    /// and read/write access to the output and error files, all in the application base
	    /// directory. A SecurityException is only printed, so construction still succeeds.
	    /// </summary>
	    public Taurus()
	    {
			Logger.Info("Init Taupro");
			Parser = new CommandLineParser(_licenses);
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

	    /// <summary>
	    /// Registers with the container, so disposing the container also disposes this component
	    /// and, with it, the shared ServiceManager.
	    /// </summary>
	    public Taurus(IContainer container) : this()
        {
            container.Add(this);
        }

		/// <summary>
		/// Throws at the first missing licence, checking the four API licence types in the order
		/// shown. After those, a true IsGea() skips the module check; otherwise at least one of the
		/// two module licences must be present.
		/// </summary>
		private void CheckTaurusLicense()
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
			if (IsGea())
			{
				return;
			}
			if (!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS") &&
				!ServiceManager.Current.LicenseService.HasLicenseForModule("VELOS TAURUS V2"))
			{
				Logger.Warn("No license for taurus in Velos or taurus version out of date");
				throw new Exception("No license for taurus in Velos or taurus version out of date");
			}
		}

	    /// <summary>
	    /// Same pattern as the job starters below: a running job makes the call a silent no-op, and
	    /// licence exceptions are thrown before any thread starts.
	    /// </summary>
	    public void ExecuteTaurus()
	    {
			if (IsRunning)
			{
				return;
			}
		    CheckTaurusLicense();
			Logger.Info("Execute normal taurus");
		    Run(() => Executor.ExecuteMs());
	    }

		public void ExecuteCsv()
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Info("Execute taurus csv");
			Run(ExecuteCsvFile);
		}

		public void GenerateMs()
	    {
		    if (IsRunning)
		    {
			    return;
		    }
		    CheckTaurusLicense();
		    Logger.Info("Generating  ms file");
		    Run(() => Executor.WriteMs());
	    }

		public void ExecuteDump()
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Info("Execute dump");
			Run(() => Executor.WriteDump());
		}

	    /// <summary>
	    /// The only job started without CheckTaurusLicense.
	    /// </summary>
	    public void ExecuteMoveResponder()
	    {
			if (IsRunning)
			{
				return;
			}
			Run(() => Executor.MoveResponders());
	    }

	    /// <summary>
	    /// Needs both the general checks and the module option checked in CheckDelavalLicense;
	    /// either one throwing stops the job before a thread starts.
	    /// </summary>
	    public void ExecuteDelpro()
	    {
		    if (IsRunning)
		    {
			    return;
		    }
			CheckTaurusLicense();
		    CheckDelavalLicense();
			Logger.Info("Execute delpro");
			Run(() => Executor.ExecuteDeLaval());
	    }

		public void ExecuteExternalList()
		{
			if (IsRunning)
			{
				return;
			}
			CheckTaurusLicense();
			Logger.Info("Execute dump");
			Run(() => Executor.ExecuteExternalList());
		}

		/// <summary>
		/// Builds a new CommandExecutor on every access, so each job gets its own instance, bound
		/// to the current ServiceManager, the licences, the Parser and the shared TaurusProgress.
		/// </summary>
		private CommandExecutor Executor => new CommandExecutor(ServiceManager.Current, _licenses, Parser, TaurusProgress.Current);

		/// <summary>
		/// Runs the job on a background thread; a job that throws ends in Failed.
		/// </summary>
		private void Run(Action job)
		{
			// A background thread, so an unfinished job does not keep the process alive once the
			// foreground threads end.
			_runningThread = new Thread(() =>
			{
				try
				{
					job();
				}
				catch (Exception ex)
				{
					Logger.Error(ex, "Export file interrupted");
					TaurusProgress.Current.SetState(State.Failed);
				}
			}) { IsBackground = true };
			_runningThread.Start();
		}

		/// <summary>
		/// Checks only the data kinds the parser requested. The first requested kind without its
		/// licence logs a warning and falls through to mark the progress Failed, and nothing is
		/// exported. Example: /eating with its licence plus /activity without one passes the eating
		/// branch, warns for activity and ends Failed. Only when no check fails does the export run
		/// and return before the Failed line.
		/// </summary>
		private void ExecuteCsvFile()
		{
			if (Parser.Eating && !CheckEatingLicense())
			{
				Logger.Warn("No eating license, cannot create eating file");
			}
			else if (Parser.Activity && !CheckActivityLicense())
			{
				Logger.Warn("No activity license, cannot create activity file");
			}
			else if (Parser.Rumination && !CheckRuminationLicense())
			{
				Logger.Warn("No rumination license, cannot create rumination file");
			}
			else
			{
				Executor.ExecuteCsv();
				return;
			}
			TaurusProgress.Current.SetState(State.Failed);
		}

		/// <summary>
		/// Any exception from the licence service counts as unlicensed. The activity and rumination
		/// checks below follow the same rule.
		/// </summary>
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

		private bool CheckRuminationLicense()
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
			Logger.Info("Check taurus license");
			if (ServiceManager.Current.LicenseService.HasModuleOption("VELOS_TAURUS_DELPRO"))
			{
				return;
			}
			Logger.Warn("No license for Delpro in Velos");
			throw new Exception("No license for Delpro in Velos");
		}

		/// <summary>
		/// Disposes the shared ServiceManager.Current, not an object owned by this component,
		/// before the base Component cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		    ServiceManager.Current.Dispose();
			base.Dispose(disposing);
		}
	}
}
