/*
 * A keep-open entry with no data beyond CalendarEvent. Its constructors only forward to the base,
 * and KeepOpenEventConverter decides how it is written and read as JSON.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(KeepOpenEventConverter))]
    public class KeepOpenEvent : CalendarEvent
    {
        public KeepOpenEvent()
        {
        }

        public KeepOpenEvent(int animalId, DateTime? timestamp, string memo, string performer)
            : base(animalId, timestamp, memo, performer)
        {
        }
    }
}
