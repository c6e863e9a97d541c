/*
 * Builds an ADIS file that holds record layouts rather than herd data. It adds the header,
 * synchronize and cow definitions, plus the feeding and milking definitions when the license has
 * those features, each followed by one event created from it. CreateFile returns an empty
 * in-memory AdisFile, Process fills it, and Finalize writes it to the path, so Finalize has to
 * come after Process for the file to hold anything.
 */
using System.Collections.Generic;
using Adis;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary.Adis
{
    public class AdisDumpWriter : BaseExporter<IAdisFile>
    {
        public AdisDumpWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState) : base(serviceManager, licenseManager, currentState, State.WriteDump)
        {}

        protected override IAdisFile CreateFile(string filepath)
        {
            return new AdisFile();
        }

        public override void Process(IAdisFile adisFile, List<Cow> cows)
        {
            // Create all definitions
            AdisDefinition def = AdisHelper.CreateHeaderDefinition();
            // Each definition is added first and then an event created from it is added, with no
            // data set on that event here.
            adisFile.AddDefinition(def);
            adisFile.AddEvent(def.CreateAdisEvent());
            def = AdisHelper.CreateSynchronizeDefinition();
            adisFile.AddDefinition(def);
            adisFile.AddEvent(def.CreateAdisEvent());
            def = AdisHelper.CreateCowDefinition();
            adisFile.AddDefinition(def);
            adisFile.AddEvent(def.CreateAdisEvent());
            // The feeding and milking layouts appear in the dump only when the license has the
            // matching feature.
            if (LicenseManager.HasFeeding)
            {
                def = AdisHelper.CreateFeedingDefinition();
                adisFile.AddDefinition(def);
                adisFile.AddEvent(def.CreateAdisEvent());
            }
            if (LicenseManager.HasMilking)
            {
                def = AdisHelper.CreateMilkingDefinition();
                adisFile.AddDefinition(def);
                adisFile.AddEvent(def.CreateAdisEvent());
            }
        }

        protected override void Finalize(IAdisFile adisFile, string filepath)
        {
            adisFile.WriteToFile(filepath);
        }
    }
}
