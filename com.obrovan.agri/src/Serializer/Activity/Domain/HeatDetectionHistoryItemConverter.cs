/*
 * Maps a HeatDetectionHistoryItem to a small JSON object (format version 1) and back. The start
 * and end dates are nullable and go out in UTC. They come back as local time. The user
 * interpretation enum travels as its integer value.
 */
using System;
using com.obrovan.agri.activity.domain;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Activity.Domain
{
    class HeatDetectionHistoryItemConverter : BaseJsonConverter<HeatDetectionHistoryItem>
    {
        private const string Id = "id";
        private const string AnimalId = "animal_id";
        private const string Start = "start";
        private const string End = "end";
        private const string UserInterpretation = "user_interpretation";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref HeatDetectionHistoryItem value, JsonSerializer serializer)
        {
	        o.Add(Id, value.Id);
	        o.Add(AnimalId, value.AnimalId);
	        // A missing start or end date is written as null and read back as null, because both
	        // directions use the null-conditional operator.
	        o.Add(Start, value.StartDate?.ToUniversalTime());
	        o.Add(End, value.EndDate?.ToUniversalTime());
	        // The enum is stored as a plain int. On reading, the int is cast back to the enum
	        // without any range check, so an int that matches no named member still produces a
	        // value instead of an error.
	        o.Add(UserInterpretation, (int)value.userInterpretation);
        }

        protected override HeatDetectionHistoryItem ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var result = new HeatDetectionHistoryItem
            {
                Id = data[Id].ToObject<int>(),
                AnimalId = data[AnimalId].ToObject<int>(),
                StartDate = data[Start].ToObject<DateTime?>()?.ToLocalTime(),
                EndDate = data[End].ToObject<DateTime?>()?.ToLocalTime(),
                userInterpretation = (activity.domain.UserInterpretation)data[UserInterpretation].ToObject<int>()
            };
            return result;
        }
    }
}
