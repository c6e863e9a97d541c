/*
 * Reads GateStatusChangeEvent objects from JSON by mapping the "name", "status" and "host" keys
 * onto BehaviourName, State and HostName. The converter reports format version 1, and it refuses
 * to write.
 */
using System;
using com.obrovan.agri.common.events;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace com.obrovan.agri.Serializer.Common.Events
{
    internal class GateStatusChangeEventConverter : BaseJsonConverter<GateStatusChangeEvent>
    {
        private const string Name = "name";
        private const string Status = "status";
        private const string Host = "host";

        protected override short Version()
        {
            return 1;
        }

        /// <summary>
        /// Because CanWrite is false, Json.NET does not route serialization here, so WriteJson runs
        /// only if it is called directly, and then it throws.
        /// </summary>
        public override bool CanWrite => false;

        protected override void WriteJson(ref JObject o, ref GateStatusChangeEvent value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every key must be present: a missing key gives a null token, and calling ToObject on it
        /// throws. The internal setters can be used here because both types are in the same
        /// assembly.
        /// </summary>
        protected override GateStatusChangeEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            return new GateStatusChangeEvent
            {
                BehaviourName = data[Name].ToObject<string>(),
                State = data[Status].ToObject<int>(),
                HostName = data[Host].ToObject<HostName>()
            };
        }
    }
}
