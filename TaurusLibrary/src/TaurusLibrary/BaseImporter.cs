/*
 * Provides the shared import run. Import sizes the progress counter by the known cows, publishes
 * the importer's state, opens the input through the subclass's OpenFile, and hands the result
 * together with the cows to the subclass's Process. Afterwards it disposes the object if it is
 * IDisposable. Not-found errors while opening give NoImportFile, while a null from OpenFile or any
 * exception in Process gives Failed, and each of these returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary
{
    /// <summary>
    /// The class constraint is what lets Import compare the opened object to null.
    /// </summary>
    public abstract class BaseImporter<T> where T:class
    {
        protected readonly IServiceManager ServiceManager;
        protected readonly ILicenseManager LicenseManager;
        protected readonly ITaurusState CurrentState;
        private readonly State _stateType;

        protected BaseImporter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, State stateType)
        {
            ServiceManager = serviceManager;
            LicenseManager = licenseManager;
            CurrentState = currentState;
            _stateType = stateType;
        }


        /// <summary>
        /// Imports the data of the input file for the given cows
        /// </summary>
        /// <param name="filepath">Path of the import file</param>
        /// <param name="cows">The cows currently known</param>
        /// <returns>False if errors occured while importing</returns>
        public bool Import(string filepath, List<Cow> cows)
        {
            Logger.Info("Importing from `{0}'...", filepath);
            CurrentState.InitializeProcessCounter(cows.Count);
            CurrentState.SetState(_stateType);

            T readFile;
            try
            {
                readFile = OpenFile(filepath);
            }
            catch (Exception e) when (e is DirectoryNotFoundException || e is FileNotFoundException)
            {
                // File might be removed while uploading files
                CurrentState.SetState(State.NoImportFile);
                Logger.Error("File not found {0}", filepath);
                return false;
            }

            // OpenFile may return null to abort the import without throwing. No dispose is needed
            // here because nothing was opened.
            if (readFile == null)
            {
                CurrentState.SetState(State.Failed);
                Logger.Error("Aborting import");
                return false;
            }

            try
            {
                // Unlike the exporter, this class has no default per-cow loop, so any progress
                // reporting is left to the subclass's Process.
                Process(readFile, cows);
                Logger.Info("Done importing {0}", _stateType);
                Dispose(readFile);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Importing file {0} interrupted", filepath);
                CurrentState.SetState(State.Failed);
                Dispose(readFile);
                return false;
            }
        }

        #region Abstract functions (specific for each import file)

        /// <summary>
        /// Exceptions other than DirectoryNotFoundException and FileNotFoundException thrown from
        /// here are not caught by Import.
        /// </summary>
        protected abstract T OpenFile(string filepath);

        public abstract void Process(T readFile, IEnumerable<Cow> cows);

        #endregion

        private static void Dispose(T readFile)
        {
            (readFile as IDisposable)?.Dispose();
        }
    }
}
