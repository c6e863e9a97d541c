/*
 * An insemination entry that adds a Sire string to the common event data. The full constructor
 * stores sire after the CalendarEvent base has set the shared values, and
 * InseminationEventConverter handles JSON.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(InseminationEventConverter))]
    public class InseminationEvent : CalendarEvent
    {
        public InseminationEvent()
        {
        }

        public InseminationEvent(int animalId, DateTime? timestamp, string memo, string performer, string sire)
            : base(animalId, timestamp, memo, performer)
        {
            Sire = sire;
        }

        public string Sire { get; set; }
    }
}
