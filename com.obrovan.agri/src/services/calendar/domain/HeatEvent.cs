/*
 * A heat entry with no fields of its own. The parameterless constructor leaves the base values at
 * their defaults, and HeatEventConverter handles JSON.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(HeatEventConverter))]
    public class HeatEvent : CalendarEvent
    {
        public HeatEvent()
        {
        }

        public HeatEvent(int animalId, DateTime? timestamp, string memo, string performer)
            : base(animalId, timestamp, memo, performer)
        {
        }
    }
}
