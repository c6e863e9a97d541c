/*
 * Converts AnimalListDefinition to and from a JSON object with the keys number, name and type,
 * where type holds AttentionType; WriteJson and ReadJson must use the same keys.
 */
using com.obrovan.agri.animallist;

using com.obrovan.dweb.Contracts.Serializer;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.AnimalList
{
    #pragma warning disable 1591
    internal class AnimalListDefinitionConverter : BaseJsonConverter<AnimalListDefinition>
    {
        private const string Number = "number";
        private const string Name = "name";
        private const string JType = "type";

        protected override short Version()
        {
            return 1;
        }

        protected override void WriteJson(ref JObject o, ref AnimalListDefinition value,
            JsonSerializer serializer)
        {
            o.Add(Number, value.Number);
            o.Add(Name, value.Name);
            // Stored under "type", not "attentionType", so readers of the JSON must use that key.
            o.Add(JType, value.AttentionType);
        }

        /// <summary>
        /// The version argument is not used; a missing key gives a null token, so ToObject throws.
        /// </summary>
        protected override AnimalListDefinition ReadJson(ref JObject data, short version,
            JsonSerializer serializer)
        {
            return new AnimalListDefinition
            {
                Number = data[Number].ToObject<int>(),
                Name = data[Name].ToObject<string>(),
                AttentionType = data[JType].ToObject<int>()
            };
        }
    }
}
