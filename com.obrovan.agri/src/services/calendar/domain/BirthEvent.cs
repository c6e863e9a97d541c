/*
 * A calendar event for a birth that adds nothing to CalendarEvent. It offers an empty constructor
 * and one that passes every value to the base.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(BirthEventConverter))]
    public class BirthEvent : CalendarEvent
    {
        public BirthEvent()
        {
        }

        public BirthEvent(int animalId, DateTime? timestamp, string memo, string performer)
            : base(animalId, timestamp, memo, performer)
        {
        }
    }
}
