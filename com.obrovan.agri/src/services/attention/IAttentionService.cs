/*
 * Declares the disposable attention service and the enums it filters by: livestock id, attention
 * type, checked state and an optional reference date. AttentionTypes groups its codes into
 * numbered ranges bounded by MIN and MAX entries. Several of those bounds share a value with a
 * real type: 1 with HEATDETECTOR, 20000 with LOCATION_FULL and 21000 with
 * FEEDCONTAINER_LOW_STOCK_LEVEL.
 */
using System;
using com.obrovan.agri.services.livestock;
using com.obrovan.dweb.services;

namespace com.obrovan.agri.services.attention
{
    public interface IAttentionService : IDisposable
    {
        [Obsolete("This method is obsolete, please use GetAttentions(int, AttentionTypes, AttentionState, DateTime?). This method calls the other method with (" + nameof(LivestockSpecialId) + ".DEFAULTID, (" + nameof(AttentionTypes) + ")type, " + nameof(AttentionState) + "." + nameof(AttentionState.NOT_CHECKED) + " if notChecked, else " + nameof(AttentionState) + "." + nameof(AttentionState.CHECKED) + ", null)")]
        System.Collections.Generic.List<AttentionImpl> GetAttentions(int type, bool notChecked);

        /// <summary>
        /// When left out, the state defaults to ALL and the reference date to null.
        /// </summary>
        System.Collections.Generic.List<AttentionImpl> GetAttentions(int livestockID, AttentionTypes attentionType, AttentionState attentionState = AttentionState.ALL, DateTime? reference = null);
    }

    /// <summary>
    /// ALL is 0, so a default AttentionState applies no checked filter.
    /// </summary>
    public enum AttentionState { ALL, CHECKED, NOT_CHECKED };

    public enum AttentionTypes
    {
        UNDEFINED = -1,
        ALL = 0,

        // 1 - 19999 animal type attentions
        ATTENTION_TYPE_ANIMAL_MIN_ID = 1,
        /// <summary>
        /// Every animal code listed below, from 1 up to 873, lies numerically inside this range, so
        /// a range test treats all of them as animal attentions.
        /// </summary>
        ATTENTION_TYPE_ANIMAL_MAX_ID = 19999,

        /// <summary>
        /// Shares the value 1 with ATTENTION_TYPE_ANIMAL_MIN_ID. Enum.ToString for a value with
        /// several names may return any of them, so code should compare values rather than names.
        /// </summary>
        HEATDETECTOR = 1,
        LACTIVATOR = 2,
        UNEXPECTED_ANIMAL_IN_FEEDSTATION = 3,
        LACTIVATOR_SUSPICIOUS = 4,
        LACTIVATOR_DECREASED_ACTIVITY = 5,

        CALVING = 301, // Virtual
        DRYOFF = 302,  // Virtual
        PREGNANCY_CHECK = 303, // Virtual
        NO_HEAT = 304, // Virtual
        NO_INSEMINATION = 305, // Virtual
        IN_HEAT = 306,

        // Monit Animal Health Officer
        EATING_ATTENTION = 500,
        NO_EATING_ACUTE_ATTENTION = 501,
        DECREASED_RUMINATION_ATTENTION = 502,
        INCREASED_RESTING_ATTENTION = 503,
        RESTING_TOO_LONG_ACUTE_ATTENTION = 504,
        RESTING_TOO_LONG_ATTENTION = 505,

        // 5.0 Positionsensor module
        LYING_TIME_TOO_SHORT_ATTENTION = 701,
        LYING_FOR_TOO_LONG_ACUTE_ATTENTION = 704,
        LYING_TIME_TOO_LONG_ATTENTION = 705,

        // 5.0 Labeling module
        LEG_LABEL_UPSIDE_DOWN = 600,
        NECK_LABEL_INVALID_POSITION = 601,
        NECK_LABEL_BACK_TO_FRONT = 602,

        // Animal Data ported from crush
        HEALTH_ANIMAL_ATTENTION = 800,
        HEALTH_GROUP_ATTENTION = 801,
        HEALTH_ANIMAL_ACUTE_ATTENTION = 802,

        // 10000-10999 reference date attentions - note that higher values aren't necessarily more important than lower values!
        REFERENCE_DATE_ATTENTION_MIN_ID = 10000,
        REFERENCE_DATE_ATTENTION_MAX_ID = 10999,

        // 20000 - 20999 attention type location
        ATTENTION_TYPE_LOCATION_MIN_ID = 20000,
        ATTENTION_TYPE_LOCATION_MAX_ID = 20999,
        /// <summary>
        /// Equal to ATTENTION_TYPE_LOCATION_MIN_ID, so a test against either name matches the same
        /// value.
        /// </summary>
        LOCATION_FULL = 20000,

        // 21000 - 21999 attention type fc
        ATTENTION_TYPE_CONTAINER_MIN_ID = 21000,
        ATTENTION_TYPE_CONTAINER_MAX_ID = 21999,

        FEEDCONTAINER_LOW_STOCK_LEVEL = 21000,
    }
}
