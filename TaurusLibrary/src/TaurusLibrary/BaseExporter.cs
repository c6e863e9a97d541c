/*
 * Provides the shared export run for cow data. Export logs the start, sizes the progress counter
 * to the cow count, publishes the exporter's state, and then asks the subclass to create its
 * output object of type T. That object goes through Process, which by default calls ProcessCow
 * once per cow and advances progress, and then through Finalize before it is disposed. A missing
 * directory or file during creation ends the run with NoImportFile, and any failure after that
 * sets Failed. Static helpers pack dates and times into integers and map pregnancy results to
 * numeric codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary
{
    public abstract class BaseExporter<T>
    {
        protected readonly IServiceManager ServiceManager;
        protected readonly ILicenseManager LicenseManager;

        protected readonly ITaurusState CurrentState;
        /// <summary>
        /// This state is published at the start of Export and named in its log lines. It is set
        /// once by the subclass constructor.
        /// </summary>
        private readonly State _stateType;

        protected BaseExporter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, State stateType)
        {
            ServiceManager = serviceManager;
            LicenseManager = licenseManager;

            CurrentState = currentState;
            _stateType = stateType;
        }

        /// <summary>
        /// Exports the cows to the specified filepath. Returns false if something went wrong
        /// </summary>
        public bool Export(string filepath, List<Cow> cows)
        {
            Logger.Info("Exporting {0} to `{1}'...", _stateType, filepath);
            CurrentState.InitializeProcessCounter(cows.Count);
            CurrentState.SetState(_stateType);

            T writeFile;
            try
            {
                // Only not-found errors are caught here. Any other exception from CreateFile
                // leaves Export uncaught, and nothing is disposed because no object exists yet.
                writeFile = CreateFile(filepath);
            }
            catch (Exception e) when (e is DirectoryNotFoundException || e is FileNotFoundException)
            {
                // File might be removed while uploading files
                CurrentState.SetState(State.NoImportFile);
                Logger.Error("File not found {0}", filepath);
                return false;
            }

            try
            {
                Process(writeFile, cows);
                // Finalize runs only after every cow has been processed, and an exception from it
                // is handled the same way as one from Process.
                Finalize(writeFile, filepath);
                Logger.Info("Done exporting {0}", _stateType);
                // Dispose acts only when T implements IDisposable, and it runs on both the success
                // path and the failure path.
                Dispose(writeFile);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Exporting file {0} interrupted", filepath);
                CurrentState.SetState(State.Failed);
                Dispose(writeFile);
                return false;
            }
        }

        #region Abstract functions (specific for each export file)
        protected abstract T CreateFile(string filepath);

        /// <summary>
        /// Processes the exporting of the file. This function does not have to be overwritten if not needed.
        /// </summary>
        /// <param name="writeFile">The object created by CreateFile method </param>
        /// <param name="cows">All the cows which have to be exported</param>
        public virtual void Process(T writeFile, List<Cow> cows)
        {
            var i = 0;
            foreach (var cow in cows)
            {
                ProcessCow(writeFile, cow);
                // Progress counts from 1 after each cow, so the last call reports cows.Count,
                // which matches the counter set in Export.
                CurrentState.SetProgress(++i);
            }
        }

        protected virtual void ProcessCow(T writeFile, Cow cow)
        {
        }

        protected virtual void Finalize(T writeFile, string filepath)
        {
        }
        #endregion

        private static void Dispose(T writeFile)
        {
            (writeFile as IDisposable)?.Dispose();
        }

        public static int HashDate(DateTime dt)
        {
            // Packs the calendar date into one integer as year*10000 + month*100 + day. Month and
            // day each take two decimal digits, so a larger value is a later date.
            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }

        public static int HashTime(DateTime dt)
        {
            // Uses the same packing for time of day at minute resolution, so 14:05 gives 1405 and
            // the seconds are dropped.
            return dt.Hour * 100 + dt.Minute;
        }

        protected static int PregnancyCheckResultToInt(PregnancyCheckResult pregnancyCheckResult)
        {
            // Pregnant maps to 1, not pregnant maps to 2, and every other enum value maps to 3.
            switch (pregnancyCheckResult)
            {
                case PregnancyCheckResult.PREGNANT:
                    return 1;
                case PregnancyCheckResult.NOT_PREGNANT:
                    return 2;
                default:
                    return 3;
            }
        }
    }
}
