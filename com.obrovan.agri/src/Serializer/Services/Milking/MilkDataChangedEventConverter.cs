/*
 * Converts a MilkDataChangedEvent to and from JSON through the BaseJsonConverter hooks. Writing
 * stores the event's MilkData under a single key, and reading builds a new event from that key.
 */
using com.obrovan.agri.Serializer;
using com.obrovan.agri.services.milking;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace com.obrovan.agri.Serializer.Services.Milking
{
    class MilkDataChangedEventConverter : BaseJsonConverter<MilkDataChangedEvent>
    {
        // define json strings for current version
        private const String MilkData = "milkdata";


        /// <summary>
        /// Reports format version 1. ReadJson is handed a version number, but this reader does not
        /// use it.
        /// </summary>
        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref MilkDataChangedEvent value, JsonSerializer serializer)
        {

            // JObject.FromObject is called without the passed serializer, but MilkData's
            // JsonConverter attribute still sends it through MilkDataConverter.
            o.Add(MilkData, value.milkData == null ? null : JObject.FromObject(value.milkData));

        }



        protected override MilkDataChangedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {

            MilkDataChangedEvent milkDataChangedEvent = new MilkDataChangedEvent();

            // ToObject also goes through MilkDataConverter. The assignment works because
            // milkData's internal setter is visible here.
            milkDataChangedEvent.milkData = data[MilkData].ToObject<MilkData>();

            return milkDataChangedEvent;
        }

    }
}
