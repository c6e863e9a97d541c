/*
 * Maps each calendar operation onto one RPC method object from the Calendar RPC namespace and
 * sends it with the base proxy's Connection.Invoke. Methods that return nothing discard the reply.
 * The two date replies are shifted to local time here, so CalendarService and its callers receive
 * local DateTime values.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Rpc.Methods.Calendar;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.calendar.service
{
    /// <summary>
    /// One remote call of the calendar module per method; replies are converted with ToObject.
    /// </summary>
    public class CalendarServiceProxy : BaseDWebServiceProxy
    {
        public CalendarServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        public void AddCalendarEvent(CalendarEvent calendarEvent)
        {
            // The add, modify and remove calls ignore any reply, and the event object is passed
            // whole to the RPC method.
            Connection.Invoke(new AddCalendarEvent(calendarEvent));
        }

        public void ModifyCalendarEvent(CalendarEvent calendarEvent)
        {
            Connection.Invoke(new ModifyCalendarEvent(calendarEvent));
        }

        public void RemoveCalendarEvent(int calendarEventId)
        {
            Connection.Invoke(new RemoveCalendarEvent(calendarEventId));
        }

        public CalendarSettings GetCalendarSettings(int livestockId)
        {
            return Connection.Invoke(new GetCalendarSettings(livestockId)).ToObject<CalendarSettings>();
        }

        public void AddCalendarSettings(CalendarSettings settings)
        {
            Connection.Invoke(new AddCalendarSettings(settings));
        }

        public void ModifyCalendarSettings(CalendarSettings settings)
        {
            Connection.Invoke(new ModifyCalendarSettings(settings));
        }

        public void RemoveCalendarSettings(int livestockId)
        {
            Connection.Invoke(new RemoveCalendarSettings(livestockId));
        }

        public CalendarEvent GetCalendarEvent(int eventId)
        {
            return Connection.Invoke(new GetCalendarEvent(eventId)).ToObject<CalendarEvent>();
        }

        public List<CalendarEvent> GetCalendarEvents(int animalId, bool currentCycle)
        {
            // currentCycle travels with the request and is applied remotely; no filtering happens
            // here.
            return Connection.Invoke(new GetCalendarEvents(animalId, currentCycle)).ToObject<List<CalendarEvent>>();
        }

        public int GetCountCalendarEvents()
        {
            return Connection.Invoke(new GetCountCalendarEvents()).ToObject<int>();
        }

        public int GetCycleDays(int animalId)
        {
            return Connection.Invoke(new GetCycleDays(animalId)).ToObject<int>();
        }

        public int GetCycleNumber(int animalId)
        {
            return Connection.Invoke(new GetCycleNumber(animalId)).ToObject<int>();
        }

        public DateTime? GetExpectedCalvingDate(int animalId)
        {
            // A null reply stays null through the ?. operator. A value goes through
            // DateTime.ToLocalTime, which treats a value of Unspecified kind as UTC and leaves one
            // already of Local kind unchanged.
            return Connection.Invoke(new GetExpectedCalvingDate(animalId)).ToObject<DateTime?>()?.ToLocalTime();
        }

        public DateTime? GetExpectedDryoffDate(int animalId)
        {
            // Same conversion as the expected calving date: null stays null, and any value is
            // shifted to local time.
            return Connection.Invoke(new GetExpectedDryoffDate(animalId)).ToObject<DateTime?>()?.ToLocalTime();
        }

        public AnimalStatus GetAnimalStatus(int animalId)
        {
            return Connection.Invoke(new GetAnimalStatus(animalId)).ToObject<AnimalStatus>();
        }

        public void AddCustomEventDefinition(CustomEventDefinition customEventDef)
        {
            Connection.Invoke(new AddCustomEventDefinition(customEventDef));
        }

        public void ModifyCustomEventDefinition(CustomEventDefinition customEventDef)
        {
            Connection.Invoke(new ModifyCustomEventDefinition(customEventDef));
        }

        public void RemoveCustomEventDefinition(int customEventDefId)
        {
            Connection.Invoke(new RemoveCustomEventDefinition(customEventDefId));
        }

        public List<CustomEventDefinition> GetCustomEventDefinitions()
        {
            return Connection.Invoke(new GetCustomEventDefinitions()).ToObject<List<CustomEventDefinition>>();
        }

        /// <summary>
        /// The event's class is named by its C# type name, as its ob_type on the wire.
        /// </summary>
        public CalendarEvent GetLastEventOfType(int animalId, string classString, bool currentCycle)
        {
            // ToObject is asked for the base type CalendarEvent;
            // CalendarService.GetLastEventOfType then narrows the result with an as cast.
            return Connection.Invoke(new GetLastEventOfType(animalId, classString, currentCycle)).ToObject<CalendarEvent>();
        }
    }
}
