/*
 * Maps a Milking visit record to a flat JObject and back, with one lowercase key per field.
 * WriteJson reads the properties, plus the four per-teat conductivities from getConductivity.
 * ReadJson rebuilds the record with an object initializer and then restores those four values
 * through setConductivity. Visit timestamps are stored as UTC and converted back to local time on
 * read. Only the id and session id keys may be absent; every other key must be present for reading
 * to succeed.
 */
using System;
using com.obrovan.agri.services.milking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.Contracts.Serializer;


namespace com.obrovan.agri.Serializer.Services.Milking
{
    /// <summary>
    /// The type is written in full because the enclosing namespace ends in Milking, so the bare
    /// name would resolve to that namespace instead of to the record type.
    /// </summary>
    internal class MilkingConverter : BaseJsonConverter<com.obrovan.agri.services.milking.Milking>
    {
        #region Properties

        private const string Id             = "id";
        private const string SessionId      = "sessionid";
        private const string AnimalId       = "animalid";
        private const string DateVisit      = "datevisit";
        private const string MilkYield      = "milkyield";
        private const string MilkPlace      = "milkplace";
        private const string MilkSample     = "milksample";
        /// <summary>
        /// Key and property names differ in two places: milkspeed carries MaxMilkSpeed, and
        /// manual_input carries ManualAnimalNoInput.
        /// </summary>
        private const string MilkSpeed      = "milkspeed";
        private const string MilkTime       = "milktime";
        private const string DeadMilkTime   = "deadmilktime";
        private const string Attention      = "attention";
        private const string Separated      = "separated";
        private const string Manual         = "manual";
        private const string StartVisit     = "startvisit";
        private const string EndVisit       = "endvisit";
        private const string Attachments2Min = "attachments_2min";
        private const string Attachments    = "attachments";
        private const string ManualDetached = "manual_detached";
        private const string ManualInput    = "manual_input";
        private const string FlowRate15     = "flowrate_15";
        private const string FlowRate30     = "flowrate_30";
        private const string FlowRate60     = "flowrate_60";
        private const string FlowRate120    = "flowrate_120";
        private const string Temperature    = "temperature";
        private const string Conductivity   = "mixed_conductivity";
        /// <summary>
        /// cond_0 to cond_3 follow Teat's declared order: TEAT_RF, TEAT_RB, TEAT_LB, TEAT_LF.
        /// </summary>
        private const string Conductivity0    = "cond_0";
        private const string Conductivity1    = "cond_1";
        private const string Conductivity2    = "cond_2";
        private const string Conductivity3    = "cond_3";
        private const string Interval       = "interval";
        private const string Session        = "session";
        private const string ExpectedMilk   = "expected_milk";
        private const string GroupId        = "group_id";
        private const string MixedConductivityAvg = "mixed_conductivity_avg";

        #endregion

        #region Private Methods

        /// <summary>
        /// This value is reported to the base converter. ReadJson accepts a version argument but
        /// reads every key the same way regardless of it.
        /// </summary>
        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref com.obrovan.agri.services.milking.Milking value, JsonSerializer serializer)
        {
            o.Add(Id, value.Id);
            o.Add(SessionId, value.SessionId);
            o.Add(AnimalId, value.AnimalID);
            // A null timestamp stays a JSON null, and a set one is converted to UTC, so a visit at
            // 05:30 local in UTC+1 is stored as 04:30 UTC; StartVisit and EndVisit below work the
            // same way.
            o.Add(DateVisit, value.DateVisit?.ToUniversalTime());
            o.Add(MilkYield, value.MilkYield);
            o.Add(MilkPlace, value.MilkPlace);
            o.Add(MilkSample, value.MilkSample);
            o.Add(MilkSpeed, value.MaxMilkSpeed);
            o.Add(MilkTime, value.MilkTime);
            o.Add(DeadMilkTime, value.DeadMilkTime);
            o.Add(Attention, value.Attention);
            o.Add(Separated, value.Separated);
            o.Add(Manual, value.Manual);
            o.Add(StartVisit, value.StartVisit?.ToUniversalTime());
            o.Add(EndVisit, value.EndVisit?.ToUniversalTime());
            o.Add(Attachments2Min, value.Attachments2Min);
            o.Add(Attachments, value.Attachments);
            o.Add(ManualDetached, value.ManualDetached);
            o.Add(ManualInput, value.ManualAnimalNoInput);
            o.Add(FlowRate15, value.Flowrate15);
            o.Add(FlowRate30, value.Flowrate30);
            o.Add(FlowRate60, value.Flowrate60);
            o.Add(FlowRate120, value.Flowrate120);
            o.Add(Temperature, value.Temperature);
            o.Add(Conductivity, value.MixedConductivity);
            // Flattens the per-teat conductivities into four numbered keys, using the Teat order
            // given with the key constants.
            o.Add(Conductivity0, value.getConductivity(Teat.TEAT_RF));
            o.Add(Conductivity1, value.getConductivity(Teat.TEAT_RB));
            o.Add(Conductivity2, value.getConductivity(Teat.TEAT_LB));
            o.Add(Conductivity3, value.getConductivity(Teat.TEAT_LF));
            o.Add(Interval, value.Interval);
            o.Add(Session, value.Session);
            o.Add(ExpectedMilk, value.ExpectedMilk);
            o.Add(GroupId, value.GroupID);
            o.Add(MixedConductivityAvg, value.MixedConductivityAvg);
        }

        /// <summary>
        /// Date keys are parsed to DateTime? and moved to local time, so a stored 04:30 UTC reads
        /// back as 05:30 at UTC+1, and a JSON null stays null.
        /// </summary>
        protected override com.obrovan.agri.services.milking.Milking ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Id and SessionId use ?. with ?? -1, so an absent key yields -1; for example, an
            // object with no "id" key gives Id -1. Every other field uses the bare indexer, which
            // returns null for an absent key and so throws NullReferenceException when ToObject is
            // called.
            var o = new com.obrovan.agri.services.milking.Milking
            {
                Id = data[Id]?.ToObject<int>() ?? -1,
                SessionId = data[SessionId]?.ToObject<int>() ?? -1,
                AnimalID = data[AnimalId].ToObject<int>(),
                DateVisit = data[DateVisit].ToObject<DateTime?>()?.ToLocalTime(),
                MilkYield = data[MilkYield].ToObject<int>(),
                MilkPlace = data[MilkPlace].ToObject<int>(),
                MilkSample = data[MilkSample].ToObject<int>(),
                MaxMilkSpeed = data[MilkSpeed].ToObject<int>(),
                MilkTime = data[MilkTime].ToObject<int>(),
                DeadMilkTime = data[DeadMilkTime].ToObject<int>(),
                Attention = data[Attention].ToObject<int>(),
                Separated = data[Separated].ToObject<bool>(),
                Manual = data[Manual].ToObject<bool>(),
                StartVisit = data[StartVisit].ToObject<DateTime?>()?.ToLocalTime(),
                EndVisit = data[EndVisit].ToObject<DateTime?>()?.ToLocalTime(),
                Attachments2Min = data[Attachments2Min].ToObject<int>(),
                Attachments = data[Attachments].ToObject<int>(),
                ManualDetached = data[ManualDetached].ToObject<bool>(),
                ManualAnimalNoInput =data[ManualInput].ToObject<bool>(),
                Flowrate15 = data[FlowRate15].ToObject<int>(),
                Flowrate30 = data[FlowRate30].ToObject<int>(),
                Flowrate60 = data[FlowRate60].ToObject<int>(),
                Flowrate120 = data[FlowRate120].ToObject<int>(),
                Temperature = data[Temperature].ToObject<int>(),
                MixedConductivity = data[Conductivity].ToObject<int>(),
                Interval = data[Interval].ToObject<int>(),
                Session = data[Session].ToObject<int>(),
                ExpectedMilk = data[ExpectedMilk].ToObject<int>(),
                GroupID = data[GroupId].ToObject<int>(),
                MixedConductivityAvg = data[MixedConductivityAvg].ToObject<int>()
            };
            // Each teat's conductivity is restored by a method call after construction, because an
            // object initializer can only assign members and cannot call setConductivity.
            o.setConductivity(Teat.TEAT_RF, data[Conductivity0].ToObject<int>());
            o.setConductivity(Teat.TEAT_RB, data[Conductivity1].ToObject<int>());
            o.setConductivity(Teat.TEAT_LB, data[Conductivity2].ToObject<int>());
            o.setConductivity(Teat.TEAT_LF, data[Conductivity3].ToObject<int>());

            return o;
        }

        #endregion
    }
}
