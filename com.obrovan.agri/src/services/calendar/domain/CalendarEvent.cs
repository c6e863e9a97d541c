/*
 * Defines the base types for animal calendar events. CalendarEvent holds an id, an animal id, an
 * optional timestamp, a memo and a performer, and EventWithCycleNumber adds an optional cycle
 * number. Each type has an empty constructor and one that fills in values, and every property has
 * a public setter, so an event can be built empty and filled in afterwards.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    /// <summary>An event in an animal's calendar; the concrete events carry their own converter.</summary>
    [JsonConverter(typeof(CalendarEventConverter))]
    public abstract class CalendarEvent : AbstractServerDataObject
    {
        protected CalendarEvent()
        {
        }

        /// <summary>
        /// Id is not set here and stays 0 until it is assigned.
        /// </summary>
        protected CalendarEvent(int animalId, DateTime? timestamp, string memo, string performer)
        {
            AnimalId = animalId;
            Timestamp = timestamp;
            Memo = memo;
            Performer = performer;
        }

        public int Id { get; set; }
        public int AnimalId { get; set; }
        public DateTime? Timestamp { get; set; }
        public string Memo { get; set; }
        public string Performer { get; set; }
    }

    /// <summary>A calendar event that starts or belongs to a numbered cycle.</summary>
    public abstract class EventWithCycleNumber : CalendarEvent
    {
        protected EventWithCycleNumber()
        {
        }

        /// <summary>
        /// cycleNumber may be null, for an event that has no cycle.
        /// </summary>
        protected EventWithCycleNumber(int animalId, DateTime? timestamp, string memo, string performer, int? cycleNumber)
            : base(animalId, timestamp, memo, performer)
        {
            CycleNumber = cycleNumber;
        }

        public int? CycleNumber { get; set; }
    }
}
