/*
 * Names days counting back from the current day, as enum values 0 through 7.
 */
using System.Linq;

namespace com.obrovan.agri.services.feed
{
    /// <summary>
    /// an enum for days from the current day
    /// </summary>
    public enum Feed_History
    {
        TODAY,
        YESTERDAY,
        DAY_BEFORE_YESTERDAY,
        THREE_DAYS_AGO,
        FOUR_DAYS_AGO,
        FIVE_DAYS_AGO,
        SIX_DAYS_AGO,
        SEVEN_DAYS_AGO,
        /// <summary>
        /// Takes the value 8, one past the last day, so it equals the number of day entries.
        /// </summary>
        MAX_HISTORY
    }
}
