/*
 * A pregnancy check entry that adds a PregnancyCheckResult to the common event data. The full
 * constructor sets the result after the base constructor has run. The parameterless one leaves the
 * result at its default.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(PregnancyCheckEventConverter))]
    public class PregnancyCheckEvent : CalendarEvent
    {
        public PregnancyCheckEvent()
        {
        }

        public PregnancyCheckEvent(int animalId, DateTime? timestamp, string memo, string performer, PregnancyCheckResult pregnancyCheckResult)
            : base(animalId, timestamp, memo, performer)
        {
            PregnancyCheckResult = pregnancyCheckResult;
        }

        public PregnancyCheckResult PregnancyCheckResult { get; set; }
    }
}
