/*
 * A calendar event tied to a user-defined kind through CustomEventDefinitionId, serialized by
 * CustomEventConverter.
 */
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(CustomEventConverter))]
    public class CustomEvent : CalendarEvent
    {
        public int CustomEventDefinitionId { get; set; }
    }
}
