/*
 * Serializes a MilkingChangedEvent as a JObject with one key, "milking". The key holds the nested
 * Milking record, or JSON null when Milk is null, and is read back with ToObject.
 */
using System;
using com.obrovan.agri.services.milking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.Contracts.Serializer;


namespace com.obrovan.agri.Serializer.Services.Milking
{
    internal class MilkingChangedEventConverter : BaseJsonConverter<MilkingChangedEvent>
    {
        #region Properties

        /// <summary>
        /// This constant shares the name Milking, which is why ReadJson spells out
        /// com.obrovan.agri.services.milking.Milking as its target type.
        /// </summary>
        private const string Milking = "milking";

        #endregion

        #region Private Methods

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref MilkingChangedEvent value, JsonSerializer serializer)
        {
            o.Add(Milking, value.Milk == null ? null : JObject.FromObject(value.Milk));
        }

        protected override MilkingChangedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var milkingChangedEvent = new MilkingChangedEvent
            {
                Milk = data[Milking].ToObject<com.obrovan.agri.services.milking.Milking>()
            };

            return milkingChangedEvent;
        }

        #endregion
    }
}
