/*
 * A dry-off entry with no fields of its own. The full constructor only hands the animal, time,
 * memo and performer to CalendarEvent.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(DryoffEventConverter))]
    public class DryoffEvent : CalendarEvent
    {
        public DryoffEvent()
        {
        }

        public DryoffEvent(int animalId, DateTime? timestamp, string memo, string performer)
            : base(animalId, timestamp, memo, performer)
        {
        }
    }
}
