/*
 * Holds fourteen integer settings for the calendar. Each is a plain read-write property with no
 * range check, so a new instance has every value at 0. CalendarSettingsConverter, named in the
 * attribute, controls how Newtonsoft.Json reads and writes it. CalendarService sends whole
 * instances to the remote unit and gets them back, keyed by livestock id.
 */
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    /// <summary>The day counts the calendar works with.</summary>
    [JsonConverter(typeof(CalendarSettingsConverter))]
    public class CalendarSettings
    {
        public int NoHeatAttentionDays { get; set; }
        public int InHeatAttentionDays { get; set; }
        public int NoInseminationAttentionDays { get; set; }
        public int PregnancyCheckAttentionDays { get; set; }
        public int DryoffAttentionDays { get; set; }
        public int ChildBirthAttentionDays { get; set; }
        public int DryoffDays { get; set; }
        public int GestationDays { get; set; }
        public int HeatCycleDays { get; set; }
        public int AutomaticPregnantDays { get; set; }
        public int YoungstockVWPDays { get; set; }
        public int LactatingVWPDays { get; set; }
        public int TransitionPeriodDaysBeforeExpectedCalving { get; set; }
        public int TransitionPeriodDaysAfterCalving { get; set; }
    }
}
