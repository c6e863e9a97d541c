/*
 * Declares the contract for tracking each animal's calendar events, settings and custom event
 * definitions, plus the values derived from them, such as cycle number, expected dates and status.
 * It extends IDisposable, so callers should dispose any implementation.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.services.calendar.service
{
    /// <summary>Calendar service that keeps track of reproduction and production state for individual animals.</summary>
    public interface ICalendarService : IDisposable
    {
        void AddCalendarEvent(CalendarEvent calendarEvent);

        void ModifyCalendarEvent(CalendarEvent calendarEvent);

        void RemoveCalendarEvent(Int32 calendarEventId);

        CalendarSettings GetCalendarSettings(Int32 livestockID);

        void AddCalendarSettings(CalendarSettings settings);        

        void ModifyCalendarSettings(CalendarSettings settings);

        void RemoveCalendarSettings(Int32 livestockID);

        CalendarEvent GetCalendarEvent(int eventID);

        List<CalendarEvent> GetCalendarEvents(int animalID, bool currentCycle);

        Dictionary<Int32, List<CalendarEvent>> GetCalendarEventsByCycle(int animalID);

        Int32 GetCountCalendarEvents();

        Int32 GetCycleDays(int animalID);

        Int32 GetCycleNumber(Int32 animalID);

        /// <summary>
        /// The nullable return leaves room for an implementation to report no date instead of a
        /// placeholder value.
        /// </summary>
        DateTime? GetExpectedCalvingDate(Int32 animalID);

        DateTime? GetExpectedDryoffDate(Int32 animalID);
        
        AnimalStatus GetAnimalStatus(Int32 animalID);

        void AddCustomEventDefinition(CustomEventDefinition customEventDef);

        void ModifyCustomEventDefinition(CustomEventDefinition customEventDef);

        void RemoveCustomEventDefinition(Int32 customEventDefId);

        List<CustomEventDefinition> GetCustomEventDefinitions();

        /// <summary>
        /// T is limited to CalendarEvent or its subclasses, so the result is typed without a cast,
        /// and callers that omit the flag pass false.
        /// </summary>
        T GetLastEventOfType<T>(int animalID, bool currentCycle = false) where T : CalendarEvent;
    }
}
