/*
 * A calving entry in the animal calendar that carries a nullable cycle number. Both constructors
 * forward to EventWithCycleNumber, and CalvingEventConverter handles its JSON form.
 */
using System;
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(CalvingEventConverter))]
    public class CalvingEvent : EventWithCycleNumber
    {
        public CalvingEvent()
        {
        }

        public CalvingEvent(int animalId, DateTime? timestamp, string memo, string performer, int? cycleNumber)
            : base(animalId, timestamp, memo, performer, cycleNumber)
        {
        }
    }
}
