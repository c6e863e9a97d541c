/*
 * Collects the ADIS record layouts that the exporters use, plus extension methods that let callers
 * pass DdiConstant values where the Adis library takes int DDI numbers. Each Create method returns
 * a new AdisDefinition whose DDI list, with a length and for some fields a resolution, sets the
 * columns of one record type. Writers add that definition to a file and then create events from
 * it. HasGeaHeader and GetResponder work in the other direction: they read data back out of
 * events.
 */
using System;
using System.Linq;
using Adis;
using com.obrovan.agri.identifier;

namespace TaurusLibrary.Adis
{
    public static class AdisHelper
    {
        /// <summary>
        /// Returns true only when every check passes: the file has a header definition with at
        /// least one event, that first event's field 0 is "DD", the data dictionary version is one
        /// of the two listed strings, and the sender name matches exactly. Failing any one check
        /// returns false.
        /// </summary>
        public static bool HasGeaHeader(IAdisFile adisFile)
        {
            AdisDefinition def = adisFile.GetDefinition(DdiConstant.HeaderDefinition);
            if (def == null)
                return false;
            var events = adisFile.GetEventsOfDefinition(def);
            if (events.Count == 0)
                return false;
            AdisEvent e = events[0];
            // Field 0 is read through the int overload directly, not through a DdiConstant.
            if (e.GetData<string>(0) != "DD")
                return false;
            string dataDictVersion = e.GetData<string>(DdiConstant.DataDictVersion);
            if (dataDictVersion != "STK 2.0" && dataDictVersion != "STK 2.2")
                return false;
            // AdisMsWriter writes "DD" and "STK 2.0" but the sender "test", so files it writes
            // fail this last check.
            return e.GetData<string>(DdiConstant.SenderName) == "GEA FarmTechnolog.DP5";
        }

        /// <summary>
        /// An empty value or "0" means there is no responder, so it returns null. A string the
        /// Responder constructor rejects also returns null; it is logged rather than thrown.
        /// </summary>
        public static Responder GetResponder(this AdisEvent e, DdiConstant ddi)
        {
            string responderString = e.GetData<string>(ddi);
            if (string.IsNullOrEmpty(responderString) || responderString == "0")
                return null;
            // Catching every exception keeps one malformed field from failing the caller.
            try
            {
                return new Responder(responderString);
            }
            catch
            {
                Logger.Error("Invalid responder: {0}", responderString);
                return null;
            }
        }

        /// <summary>
        /// Creates a new HeaderDefinition
        /// </summary>
        public static AdisDefinition CreateHeaderDefinition()
        {
            // The header record uses LineStatus.Header, while every other definition in this class
            // uses LineStatus.Normal. In each AddDdi call the second argument is the field length
            // and an optional third is the resolution.
            AdisDefinition def = new AdisDefinition((int)DdiConstant.HeaderDefinition, LineStatus.Header);
            def.AddDdi(DdiConstant.DataDict, 8);
            def.AddDdi(DdiConstant.FileDate, 8);
            def.AddDdi(DdiConstant.FileTime, 6);
            def.AddDdi(DdiConstant.SystemStatus, 1);
            def.AddDdi(DdiConstant.SenderName, 24);
            def.AddDdi(DdiConstant.ReceiverName, 24);
            def.AddDdi(DdiConstant.ProcessCompType, 10);
            def.AddDdi(DdiConstant.ProductVersion, 8);
            def.AddDdi(DdiConstant.DataDictVersion, 8);
            def.AddDdi(DdiConstant.MaxResponderNumber, 15);
            def.AddDdi(DdiConstant.MaxCowNumber, 6);
            def.AddDdi(DdiConstant.MaxCowsTotal, 4);
            def.AddDdi(DdiConstant.MaxGroupNumber, 4);
            def.AddDdi(DdiConstant.StartTimeFeedCycle, 6);
            def.AddDdi(DdiConstant.FeedCycle, 2);
            def.AddDdi(DdiConstant.FeedTypes, 1);
            def.AddDdi(DdiConstant.FeedParlorTypes, 1);
            return def;
        }

        /// <summary>
        /// Creates a new SynchronizeDefinition
        /// </summary>
        public static AdisDefinition CreateSynchronizeDefinition()
        {
            AdisDefinition def = new AdisDefinition((int)DdiConstant.SyncDefinition, LineStatus.Normal);
            def.AddDdi(DdiConstant.SyncCode, 1);
            def.AddDdi(DdiConstant.CowNumber, 6);
            def.AddDdi(DdiConstant.ResponderNumber, 15);
            def.AddDdi(DdiConstant.CowNumberNew, 6);
            def.AddDdi(DdiConstant.ResponderNumberNew, 15);
            def.AddDdi(DdiConstant.Birthdate, 8);
            return def;
        }

        /// <summary>
        /// Creates a new CowDefinition
        /// </summary>
        public static AdisDefinition CreateCowDefinition()
        {
            AdisDefinition def = new AdisDefinition((int)DdiConstant.CowDefinition, LineStatus.Normal);
            def.AddDdi(DdiConstant.CowNumber, 6);
            def.AddDdi(DdiConstant.ResponderNumber, 15);
            def.AddDdi(DdiConstant.Responder2Option, 15);
            def.AddDdi(DdiConstant.GroupNumber, 4);
            def.AddDdi(DdiConstant.FeedPlanId, 4);
            def.AddDdi(DdiConstant.LifeNumber, 15);
            def.AddDdi(DdiConstant.Birthdate, 8);
            def.AddDdi(DdiConstant.CalvingDate, 8);
            def.AddDdi(DdiConstant.InseminationDate, 8);
            def.AddDdi(DdiConstant.DryOffDate, 8);
            def.AddDdi(DdiConstant.HeatDate, 8);
            def.AddDdi(DdiConstant.LactationNumber, 2);
            def.AddDdi(DdiConstant.PregnancyState, 1);
            def.AddDdi(DdiConstant.PregnancyCheckDate, 8);
            def.AddDdi(DdiConstant.KeepOpenDate, 8);
            return def;
        }

        /// <summary>
        /// Creates a new FeedingDefinition
        /// </summary>
        public static AdisDefinition CreateFeedingDefinition()
        {
            AdisDefinition def = new AdisDefinition((int)DdiConstant.FeedingDefinition, LineStatus.Normal);
            def.AddDdi(DdiConstant.CowNumber, 6);
            def.AddDdi(DdiConstant.FeedTypeNumber, 1);
            // Feed amounts carry a resolution of 3; AdisMsWriter fills FeedTotal and
            // FeedParlorTotal with kilograms converted from grams.
            def.AddDdi(DdiConstant.FeedTotal, 6, 3);
            def.AddDdi(DdiConstant.FeedParlorTotal, 6, 3);
            def.AddDdi(DdiConstant.FeedBalance, 6, 3);
            def.AddDdi(DdiConstant.FeedBalanceTotal, 8, 3);
            return def;
        }

        /// <summary>
        /// Creates a new MilkingDefinition
        /// </summary>
        public static AdisDefinition CreateMilkingDefinition()
        {
            AdisDefinition def = new AdisDefinition((int)DdiConstant.MilkingDefinition, LineStatus.Normal);
            def.AddDdi(DdiConstant.CowNumber, 6);
            def.AddDdi(DdiConstant.MilkYieldDate, 8);
            def.AddDdi(DdiConstant.MilkYieldTime, 6);
            // The yield, temperature and speed fields carry a resolution of 1, while the date,
            // time and place fields have none.
            def.AddDdi(DdiConstant.MilkYield, 3, 1);
            def.AddDdi(DdiConstant.MilkYieldTotal, 6, 1);
            def.AddDdi(DdiConstant.MilkTemperature, 3, 1);
            def.AddDdi(DdiConstant.MilkSpeedMax, 3, 1);
            def.AddDdi(DdiConstant.MilkSpeedAvg, 3, 1);
            def.AddDdi(DdiConstant.MilkPlace, 2);
            return def;
        }

        /// <summary>
        /// Creates a ComAlpro definition
        /// </summary>
        public static AdisDefinition CreateDeLavalDefinition()
        {
            // Unlike the other definitions, this one is built with definition number 0 rather than
            // a DdiConstant, and it uses the DeLaval-prefixed DDIs.
            AdisDefinition def = new AdisDefinition(0, LineStatus.Normal);
            def.AddDdi(DdiConstant.DeLavalCowNumber, 6);
            def.AddDdi(DdiConstant.DeLavalResponderNumber, 15);
            def.AddDdi(DdiConstant.DeLavalResponder2, 15);
            def.AddDdi(DdiConstant.DeLavalGroupNumber, 4);
            def.AddDdi(DdiConstant.DeLavalBirthdate, 8);
            def.AddDdi(DdiConstant.DeLavalCalvingDate, 8);
            def.AddDdi(DdiConstant.DeLavalInseminationDate, 8);
            def.AddDdi(DdiConstant.DeLavalDryOffDate, 8);
            def.AddDdi(DdiConstant.DeLavalHeatDate, 8);
            def.AddDdi(DdiConstant.DeLavalLactation, 2);
            def.AddDdi(DdiConstant.DeLavalPregnancyState, 1);
            def.AddDdi(DdiConstant.DeLavalPregnancyCheckDate, 8);
            return def;
        }

        /// <summary>
        /// This and the following extensions only cast the DdiConstant to int and forward to the
        /// library method of the same name. The enum values must therefore equal the DDI numbers
        /// the file uses.
        /// </summary>
        public static AdisDefinition GetDefinition(this IAdisFile f, DdiConstant ddi)
        {
            return f.GetDefinition((int)ddi);
        }

        public static T GetData<T>(this AdisEvent e, DdiConstant ddi)
        {
            return e.GetData<T>((int)ddi);
        }

        public static void SetData<T>(this AdisEvent e, DdiConstant ddi, T data)
        {
            e.SetData((int)ddi, data);
        }

        public static bool Contains(this AdisEvent e, DdiConstant ddi)
        {
            return e.Contains((int)ddi);
        }

        public static bool Contains( this AdisRequest r, DdiConstant ddi)
        {
            return r.Contains((int)ddi);
        }

        /// <summary>
        /// The resolution defaults to 0 for fields written without it.
        /// </summary>
        public static void AddDdi(this AdisRequest request, DdiConstant ddi, int length, int resolution = 0)
        {
            request.AddDdi((int) ddi, length, resolution);
        }

        public static void AddDdi(this AdisDefinition def, DdiConstant ddi, int length, int resolution = 0)
        {
            def.AddDdi((int) ddi, length, resolution);
        }
    }
}
