/*
 * Converts a LivestockSummary to and from JSON at version 1 as two counts stored under no_groups
 * and no_animals.
 */
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;


#pragma warning disable 1591

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    internal class LivestockSummaryConverter : BaseJsonConverter<services.livestock.LivestockSummary>
    {
        const string NoAnimals = "no_animals";
        const string NoGroups = "no_groups";        
        protected override short Version()
        {
            return 1;
        }
        protected override void WriteJson(ref JObject o, ref services.livestock.LivestockSummary value, JsonSerializer serializer)
        {   
            o.Add(NoGroups, value.NoGroups);
            o.Add(NoAnimals, value.NoAnimals);
        }
        /// <summary>
        /// Reads both counts regardless of the version value; keys are looked up by name, so the
        /// order WriteJson used does not matter here.
        /// </summary>
        protected override services.livestock.LivestockSummary ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var summary = new services.livestock.LivestockSummary
            {
                NoGroups = data[NoGroups].ToObject<int>(),
                NoAnimals = data[NoAnimals].ToObject<int>()
            };
            return summary;
        }
    }
}
