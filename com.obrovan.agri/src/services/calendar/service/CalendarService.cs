/*
 * Gives client code the calendar operations of the remote unit: events, per-livestock settings,
 * custom event definitions, and derived dates and counts. Almost every method forwards unchanged
 * to CalendarServiceProxy, which makes one remote call each. Two methods do work locally.
 * GetCalendarEventsByCycle fetches all of an animal's events and groups them. GetLastEventOfType
 * turns its type argument into a name and casts the reply back. The service subscribes to no
 * server events and ignores any it is handed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.calendar.service
{
    public class CalendarService : BaseDWebService<CalendarServiceProxy>, ICalendarService
    {
        /// <summary>
        /// Uses the channel from DWebChannel.GetChannel; the other constructor takes a channel
        /// explicitly.
        /// </summary>
        public CalendarService() : this(DWebChannel.GetChannel())
        {
        }

        public CalendarService(DWebChannel channel) : base(new CalendarServiceProxy(channel))
        {
        }

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        public void AddCalendarEvent(CalendarEvent calendarEvent)
        {
            ServiceProxy.AddCalendarEvent(calendarEvent);
        }

        public void ModifyCalendarEvent(CalendarEvent calendarEvent)
        {
            ServiceProxy.ModifyCalendarEvent(calendarEvent);
        }

        public void RemoveCalendarEvent(int calendarEventId)
        {
            ServiceProxy.RemoveCalendarEvent(calendarEventId);
        }

        public CalendarSettings GetCalendarSettings(int livestockID)
        {
            return ServiceProxy.GetCalendarSettings(livestockID);
        }

        public void AddCalendarSettings(CalendarSettings settings)
        {
            ServiceProxy.AddCalendarSettings(settings);
        }

        public void ModifyCalendarSettings(CalendarSettings settings)
        {
            ServiceProxy.ModifyCalendarSettings(settings);
        }

        public void RemoveCalendarSettings(int livestockID)
        {
            ServiceProxy.RemoveCalendarSettings(livestockID);
        }

        public CalendarEvent GetCalendarEvent(int eventID)
        {
            return ServiceProxy.GetCalendarEvent(eventID);
        }

        public List<CalendarEvent> GetCalendarEvents(int animalID, bool currentCycle)
        {
            return ServiceProxy.GetCalendarEvents(animalID, currentCycle);
        }

        /// <summary>
        /// The unit has no call for this: the animal's events are grouped here in time order. A calving
        /// starts its cycle; events before the first calving are in cycle 0.
        /// </summary>
        public Dictionary<int, List<CalendarEvent>> GetCalendarEventsByCycle(int animalID)
        {
            var result = new Dictionary<int, List<CalendarEvent>>();
            var cycle = 0;
            // Passing false fetches the events of every cycle. OrderBy is stable, so events with
            // equal timestamps keep the server's order. Events with no Timestamp sort first and so
            // fall in cycle 0, unless one of them is itself a calving.
            foreach (var calendarEvent in GetCalendarEvents(animalID, false).OrderBy(e => e.Timestamp))
            {
                if (calendarEvent is CalvingEvent calving)
                {
                    // A calving's own CycleNumber wins, and the count goes up by one only when it
                    // is null. Example: heat, calving (no number), insemination, calving (number
                    // 5), heat gives {0:[heat], 1:[calving, insemination], 5:[calving, heat]}. A
                    // later unnumbered calving would then start cycle 6.
                    cycle = calving.CycleNumber ?? cycle + 1;
                }
                // A key is created only with its first event, so cycles with no events are absent
                // and an empty event list gives an empty dictionary. A repeated cycle number
                // appends to the list that already exists.
                if (!result.TryGetValue(cycle, out var events))
                {
                    result[cycle] = events = new List<CalendarEvent>();
                }
                events.Add(calendarEvent);
            }
            return result;
        }

        public int GetCountCalendarEvents()
        {
            return ServiceProxy.GetCountCalendarEvents();
        }

        public int GetCycleDays(int animalID)
        {
            return ServiceProxy.GetCycleDays(animalID);
        }

        public int GetCycleNumber(int animalID)
        {
            return ServiceProxy.GetCycleNumber(animalID);
        }

        public DateTime? GetExpectedCalvingDate(int animalID)
        {
            return ServiceProxy.GetExpectedCalvingDate(animalID);
        }

        public DateTime? GetExpectedDryoffDate(int animalID)
        {
            return ServiceProxy.GetExpectedDryoffDate(animalID);
        }

        public AnimalStatus GetAnimalStatus(int animalID)
        {
            return ServiceProxy.GetAnimalStatus(animalID);
        }

        public void AddCustomEventDefinition(CustomEventDefinition customEventDef)
        {
            ServiceProxy.AddCustomEventDefinition(customEventDef);
        }

        public void ModifyCustomEventDefinition(CustomEventDefinition customEventDef)
        {
            ServiceProxy.ModifyCustomEventDefinition(customEventDef);
        }

        public void RemoveCustomEventDefinition(int customEventDefId)
        {
            ServiceProxy.RemoveCustomEventDefinition(customEventDefId);
        }

        public List<CustomEventDefinition> GetCustomEventDefinitions()
        {
            return ServiceProxy.GetCustomEventDefinitions();
        }

        public T GetLastEventOfType<T>(int animalID, bool currentCycle) where T : CalendarEvent
        {
            // typeof(T).Name sends only the short class name, e.g. "HeatEvent". The as cast gives
            // null both when the reply is null and when it is of another type.
            return ServiceProxy.GetLastEventOfType(animalID, typeof(T).Name, currentCycle) as T;
        }
    }
}
