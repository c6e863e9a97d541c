/*
 * Imports cow information from a DeLaval file in ADIS format. OpenFile returns null instead of a
 * file when the path is missing, the file is stale or opening fails. Process builds a dictionary
 * of the current cows keyed by UserNumber, and parsing removes every cow it finds in the file, so
 * the dictionary ends up holding only the cows the file lacks. If too few valid cows come back,
 * the import aborts. Otherwise CowInfoProcessor receives the parsed cows and the leftover
 * dictionary, in three calls made in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary.IxleRa
{
    public class DeLavalReader : BaseImporter<global::Adis.IAdisFile>
    {
        /// <summary>
        /// Passed to CowInformation.FromDeLaval for every event the file holds.
        /// </summary>
        private readonly bool _responder2;

        public DeLavalReader(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool responder2) :
            base(serviceManager, licenseManager, currentState, State.ReadDeLaval)
        {
            _responder2 = responder2;
        }

        protected override global::Adis.IAdisFile OpenFile(string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                {
                    CurrentState.SetState(State.NoImportFile);
                    Logger.Error("File {0} does not exist", filepath);
                    return null;
                }

                // File.GetLastWriteTime and DateTime.Now are both local times, so the age does not
                // depend on the time zone.
                var lastWrite = File.GetLastWriteTime(filepath);
                var age = DateTime.Now - lastWrite;

                // File is of more than 3 days old
                if (age.Days > 3)
                {
                    CurrentState.SetState(State.OldImportFile);
                    Logger.Error("Old import file {0}", filepath);
                    return null;
                }

                var adisFile = new global::Adis.AdisFile();
                adisFile.Open(filepath);

                return adisFile;
            }
            catch (DirectoryNotFoundException e)
            {
                Logger.Error(e, "Directory {0} does not exist", filepath);
                return null;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not import file {0}", filepath);
                return null;
            }
        }

        public override void Process(global::Adis.IAdisFile adisFile, IEnumerable<Cow> cows)
        {
            // {UserNumber, Cow}
            var allCows = cows.ToDictionary(x => x.UserNumber);
            // The count is taken before parsing, because ParseDeLavalFile removes entries from
            // allCows.
            var nCowsInVelos = allCows.Count;

            // Read everything from file
            var cowInfos = ParseDeLavalFile(adisFile, allCows);

            // File is missing cows
            if (cowInfos.Count < nCowsInVelos * 0.9)
            {
                throw new Exception("Delpro file is missing more than 10% of the cows currently in Velos; aborting import");
            }

            // RemoveCowsNotInFile gets allCows after parsing, when it holds only the cows that no
            // event in the file named.
            var processor = new CowInfoProcessor(ServiceManager, LicenseManager, CurrentState);
            processor.ReadCowInformation(cowInfos);
            processor.RemoveCowsNotInFile(allCows);
            processor.RemoveInvalidCows();
        }

        /// <summary>
        /// Parses the DeLaval file, removes the parsed cows from the given dictionary and returns the valid cow information
        /// </summary>
        /// <returns>List of CowInformation</returns>
        private List<CowInformation> ParseDeLavalFile(global::Adis.IAdisFile adisFile, IDictionary<int, Cow> cows)
        {
            var cowInformationList = new List<CowInformation>();
            // Only the first definition is read. Without one, the empty list triggers the 10%
            // abort in Process whenever any cows exist.
            var definition = adisFile.GetDefinition(0);
            if (definition == null)
                return cowInformationList;

            var events = adisFile.GetEventsOfDefinition(definition);
            foreach (global::Adis.AdisEvent adisEvent in events)
            {
                var cowInfo = CowInformation.FromDeLaval(adisEvent, _responder2);
                if (cowInfo.IsValid)
                {
                    cowInformationList.Add(cowInfo);
                }

                // Each cow is removed even when its information is invalid, so a cow that appears
                // in the file is never treated as absent. Removing a number that is not in the
                // dictionary just returns false.
                cows.Remove(cowInfo.UserNumber);
            }
            return cowInformationList;
        }
    }
}
