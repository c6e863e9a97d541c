/*
 * Serializes PollingEventQueueOverflowEvent as one integer, maximum_queue_size, under format
 * version 1, and rebuilds the event from it on read.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Interfacing
{
    internal class PollingEventQueueOverflowEventConverter : BaseJsonConverter<PollingEventQueueOverflowEvent>
    {
        private const string MaximumQueueSize = "maximum_queue_size";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref PollingEventQueueOverflowEvent value, JsonSerializer serializer)
        {
            o.Add(MaximumQueueSize, value.MaximumQueueSize);
        }

        protected override PollingEventQueueOverflowEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // The version argument is not consulted. A missing key leaves a null token whose
            // ToObject call throws, and a non-integer value fails conversion to int.
            return new PollingEventQueueOverflowEvent
            {
                MaximumQueueSize = data[MaximumQueueSize].ToObject<int>()
            };
        }
    }
}
