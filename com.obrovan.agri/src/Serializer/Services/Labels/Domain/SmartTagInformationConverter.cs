/*
 * Converts SmartTagInformation to and from a JSON object with fixed snake_case keys, and reports
 * format version 1 to the base converter. WriteJson adds each property under its key and stores
 * both dates in UTC. ReadJson rebuilds the object from the same keys and turns the dates back into
 * local time. Because of this, a date leaves in UTC and returns in the reader's local zone.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace com.obrovan.agri.Serializer.Services.Labels.Domain
{
    using dweb.Contracts.Serializer;
    using identifier;
    using services.labels.domain;

    internal class SmartTagInformationConverter : BaseJsonConverter<SmartTagInformation>
    {
        private const string Id = "id";
        private const string Responder = "responder";
        private const string FirstDetection = "first_detection";
        private const string TimeOfMinuteZero = "time_of_minute_zero";
        private const string HardwareVersion = "hardware_version";
        private const string SoftwareVersion = "software_version";
        private const string Capability = "capability";


        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref SmartTagInformation value, JsonSerializer serializer)
        {
            o.Add(Id, value.Id);
            // A null Responder becomes a JSON null. Otherwise JObject.FromObject serializes it
            // with default settings rather than the serializer passed in.
            o.Add(Responder, value.Responder == null ? null : JObject.FromObject(value.Responder));
            // Dates are stored in UTC. For example, in a UTC+2 zone a local 10:00 is written as
            // 08:00 UTC, and ReadJson turns it back into 10:00 local.
            o.Add(FirstDetection, value.FirstDetection.GetValueOrDefault().ToUniversalTime());
            o.Add(TimeOfMinuteZero, value.TimeOfMinuteZero.GetValueOrDefault().ToUniversalTime());
            o.Add(HardwareVersion, value.HardwareVersion);
            o.Add(SoftwareVersion, value.SoftwareVersion);
            o.Add(Capability, value.Capability);
        }

        protected override SmartTagInformation ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Only TimeOfMinuteZero applies ?. to its token, so an absent key yields null for that
            // field. The other keys are read directly and must be present. The integer fields need
            // values that convert to int.
            var info = new SmartTagInformation
            {
                Id = data[Id].ToObject<int>(),
                Responder = data[Responder].ToObject<Responder>(),
                FirstDetection = data[FirstDetection].ToObject<DateTime?>()?.ToLocalTime(),
                TimeOfMinuteZero = data[TimeOfMinuteZero]?.ToObject<DateTime?>()?.ToLocalTime(),
                HardwareVersion = data[HardwareVersion].ToObject<int>(),
                SoftwareVersion = data[SoftwareVersion].ToObject<int>(),
                Capability = data[Capability].ToObject<int>()
            };

            return info;
        }
    }
}
