/*
 * A user-defined event kind with a description. Its Id is nullable, so an instance may carry no id
 * at all.
 */
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(CustomEventDefinitionConverter))]
    public class CustomEventDefinition
    {
        public int? Id { get; set; }
        public string Description { get; set; }
    }
}
