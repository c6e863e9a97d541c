/*
 * Maps a LactivatorActivity to a compact JSON object with one- and two-letter keys, and back. The
 * writer always uses the current group keys "gid" and "xg" and reports format version 5. The
 * reader picks the group keys based on the version it is given. The type enum is written as an
 * int. The period date goes out in UTC and comes back as local time.
 */
using com.obrovan.agri.activity;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity
{
    class LactivatorActivityConverter : BaseJsonConverter<LactivatorActivity>
    {
        private const string Id = "aid";
        private const string JType = "t";
        private const string Date = "date";
        private const string Period = "p";
        private const string Counter = "c";
        private const string Xfactor = "x";
        private const string Attention = "at";
        private const string Groupid = "gid";
        private const string Xfactorgroupcorrection = "xg";

        protected override short Version()
        {
            return 5;
        }

        protected override void WriteJson(ref JObject o, ref LactivatorActivity value, JsonSerializer serializer)
        {
            o.Add(Id, value.AnimalID);
	        // The enum is written as its integer value. On reading, Json.NET converts that integer
	        // back to LactivatorActivityTypes.
	        o.Add(JType, (int)value.LactivatorType);
	        o.Add(Date, value.PeriodDateTime?.ToUniversalTime());
	        o.Add(Period, value.PeriodNumber);
	        o.Add(Counter, value.CounterValue);
	        o.Add(Xfactor, value.XFactor);
	        o.Add(Attention, value.Attention);
	        o.Add(Groupid, value.GroupId);
	        o.Add(Xfactorgroupcorrection, value.XFactorGroupCorrection);
        }

        protected override LactivatorActivity ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var result = new LactivatorActivity
            {
                AnimalID = data[Id].ToObject<int>(),
                LactivatorType = data[JType].ToObject<LactivatorActivityTypes>(),
                PeriodDateTime = data[Date].ToObject<System.DateTime?>()?.ToLocalTime(),
                PeriodNumber = data[Period].ToObject<short>(),
                CounterValue = data[Counter].ToObject<int>(),
                XFactor = data[Xfactor].ToObject<float>(),
                Attention = data[Attention].ToObject<short>(),
	        };
	        // Only the two group fields depend on the version. Versions 6 and 7 use their own key
	        // names, and every other version, including the current 5, uses "gid" and "xg". For
	        // example, a version 6 object with "pgid": 3 gets GroupId 3.
	        switch (version)
	        {
	            default:
		            result.GroupId = data[Groupid].ToObject<int>();
		            // The group correction is a nullable float, so a JSON null here leaves it
		            // null. GroupId, by contrast, must be present as an int.
		            result.XFactorGroupCorrection = data[Xfactorgroupcorrection].ToObject<float?>();
		            break;
		        case 6:
		            result.GroupId = data["pgid"].ToObject<int>();
		            result.XFactorGroupCorrection = data["xpgc"].ToObject<float?>();
		            break;
		        case 7:
                    result.GroupId = data["hlid"].ToObject<int>();
                    result.XFactorGroupCorrection = data["xgc"].ToObject<float?>();
                    break;
	        }
	        return result;
        }
    }
}
