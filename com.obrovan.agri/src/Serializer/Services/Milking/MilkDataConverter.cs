/*
 * Turns a MilkData into a flat JObject and back, using a fixed snake-case key for each field.
 * Dates are written as UTC and read back as local time. The four per-teat rolling conductivities
 * are flattened into numbered keys: they are written through getRollAvgConductivity and restored
 * through putRollAvgConductivity once the object initializer has set the plain properties. Version
 * reports 4 to the base converter, while ReadJson takes the version it is given without branching
 * on it, so every key is read the same way whatever version is passed.
 */
using System;
using com.obrovan.agri.services.milking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.Contracts.Serializer;


namespace com.obrovan.agri.Serializer.Services.Milking
{
    internal class MilkDataConverter : BaseJsonConverter<MilkData>
    {
        #region Properties

        /// <summary>
        /// These strings are the stored key names. Renaming one makes ReadJson miss data written
        /// under the old name, and that data then fails as a missing key.
        /// </summary>
        private const string AnimalId           = "id";
        private const string NoSeparation       = "no_separations";
        private const string NoSeparated        = "no_times_separated";
        private const string DateEndSeparation  = "date_end_separation";
        private const string DateLastReset      = "date_last_reset";
        private const string TotalMilk          = "total_milk";
        private const string DayProduction      = "day_production";
        private const string AvgDayProduction   = "avg_day_production";
        private const string AvgConductivity    = "avg_conductivity";
        /// <summary>
        /// The suffixes follow Teat's declared order in both WriteJson and ReadJson: 0 is TEAT_RF,
        /// 1 is TEAT_RB, 2 is TEAT_LB and 3 is TEAT_LF.
        /// </summary>
        private const string AvgConductivity0    = "avg_conductivity0";
        private const string AvgConductivity1    = "avg_conductivity1";
        private const string AvgConductivity2    = "avg_conductivity2";
        private const string AvgConductivity3    = "avg_conductivity3";
        private const string AvgTemperature     = "avg_temperature";
        private const string IllnessCode        = "illnesscode";
        private const string ManualRelease      = "manual_release";
        private const string Colostrum          = "colostrum";
        private const string Temperature        = "temperature";
        #endregion

        #region Private Methods

        protected override short Version()
        {
            return 4;
        }

        protected override void WriteJson(ref JObject o, ref MilkData value, JsonSerializer serializer)
        {
            o.Add(AnimalId, value.AnimalID);
            o.Add(NoSeparation, value.NoOfSeparations);
            o.Add(NoSeparated, value.NoOfTimesSeparated);
            // A null date stays null through the ?. operator and is added as a JSON null. A set
            // date is converted to UTC first, so 08:00 local at UTC+2 is written as 06:00 UTC.
            o.Add(DateEndSeparation, value.DateEndSeparation?.ToUniversalTime());
            o.Add(DateLastReset, value.DateLastReset?.ToUniversalTime());
            o.Add(TotalMilk, value.TotalMilk);
            o.Add(DayProduction, value.DayProduction);
            o.Add(AvgDayProduction, value.RollAvgDayProduction);
            o.Add(AvgConductivity, value.RollAvgMixedConductivity);
            o.Add(AvgConductivity0, value.getRollAvgConductivity(Teat.TEAT_RF));
            o.Add(AvgConductivity1, value.getRollAvgConductivity(Teat.TEAT_RB));
            o.Add(AvgConductivity2, value.getRollAvgConductivity(Teat.TEAT_LB));
            o.Add(AvgConductivity3, value.getRollAvgConductivity(Teat.TEAT_LF));
            o.Add(AvgTemperature, value.RollAvgTemperature);
            o.Add(IllnessCode, value.IllnessCode);
            o.Add(ManualRelease, value.ManualRelease);
            o.Add(Colostrum, value.Colostrum);
            o.Add(Temperature, value.Temperature);
        }

        /// <summary>
        /// Every key is read through the plain indexer, which yields null for an absent key. A
        /// missing field therefore throws NullReferenceException at ToObject instead of falling
        /// back to a default; MilkingConverter allows absence only for its two id fields.
        /// </summary>
        protected override MilkData ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var milkData = new MilkData
            {
                AnimalID = data[AnimalId].ToObject<int>(),
                NoOfSeparations = data[NoSeparation].ToObject<int>(),
                NoOfTimesSeparated = data[NoSeparated].ToObject<int>(),
                DateEndSeparation = data[DateEndSeparation].ToObject<DateTime?>()?.ToLocalTime(),
                DateLastReset = data[DateLastReset].ToObject<DateTime?>()?.ToLocalTime(),
                TotalMilk = data[TotalMilk].ToObject<int>(),
                DayProduction = data[DayProduction].ToObject<int>(),
                RollAvgDayProduction = data[AvgDayProduction].ToObject<int>(),
                RollAvgMixedConductivity = data[AvgConductivity].ToObject<int>(),
                RollAvgTemperature = data[AvgTemperature].ToObject<int>(),
				IllnessCode = data[IllnessCode].ToObject<int>(),
				ManualRelease = data[ManualRelease].ToObject<bool>(),
                Colostrum = data[Colostrum].ToObject<bool>(),
                Temperature = data[Temperature].ToObject<int>()

            };
            // The per-teat values go through putRollAvgConductivity after construction, since an
            // object initializer can only assign members and cannot call methods.
            milkData.putRollAvgConductivity(Teat.TEAT_RF, data[AvgConductivity0].ToObject<int>());
            milkData.putRollAvgConductivity(Teat.TEAT_RB, data[AvgConductivity1].ToObject<int>());
            milkData.putRollAvgConductivity(Teat.TEAT_LB, data[AvgConductivity2].ToObject<int>());
            milkData.putRollAvgConductivity(Teat.TEAT_LF, data[AvgConductivity3].ToObject<int>());

            return milkData;
        }

        #endregion

    }
}
