/*
 * Converts AnimalChangedEvent to and from a JSON object with four keyed fields through the
 * WriteJson and ReadJson hooks of BaseJsonConverter, reporting format version 1. Both directions
 * use the same key constants, so renaming one changes the format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    class AnimalChangedEventConverter : BaseJsonConverter<AnimalChangedEvent>
    {
        private const string JType = "type";
        private const string Old = "old_animal";
        private const string New = "new_animal";
        private const string Ids = "remove_ids";

        /// <summary>
        /// ReadJson receives a version number but does not use it.
        /// </summary>
        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref AnimalChangedEvent value, JsonSerializer serializer)
        {
            o.Add(JType, value.Type);
            // A missing animal is written as a JSON null under its key rather than passed to
            // FromObject.
            o.Add(Old, value.OldAnimal == null ? null : JObject.FromObject(value.OldAnimal));
            o.Add(New, value.NewAnimal == null ? null : JObject.FromObject(value.NewAnimal));
            o.Add(Ids, JArray.FromObject(value.Ids));
        }

        protected override AnimalChangedEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Reads each key that WriteJson writes, turning the JSON id list back into an array.
            return new AnimalChangedEvent
            {
                Type = data[JType].ToObject<int>(),
                OldAnimal = data[Old].ToObject<Animal>(),
                NewAnimal = data[New].ToObject<Animal>(),
                Ids = data[Ids].ToObject<List<int>>().ToArray()
            };
        }
    }
}
