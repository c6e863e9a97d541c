namespace com.obrovan.agri.services.calendar.domain
{
    /// <summary>Gives a time indicator of the animals production state.</summary>
    public enum ProductionState
    {
        /// <summary>Not a valid answer.</summary>
        UNKNOWN = 0,
        /// <summary>Animal is producing milk.</summary>
        LACTATING = 1,
        /// <summary>Animal is in its dry way, not producing any milk.</summary>
        DRY = 2,
        /// <summary>Before first calving</summary>
        HEIFER = 3
    }

    /// <summary>Gives a time indicator of the animals reproduction state.</summary>
    public enum ReproductionState
    {
        /// <summary>Not a valid anwer.</summary>
        UNKNOWN = 0,
        /// <summary>Animal is pregnant</summary>
        PREGNANT = 1,
        /// <summary>Animal has been inseminated after last calving.</summary>
        INSEMINATED = 2,
        /// <summary>Animal is open for insemination, but has not yet been inseminated.</summary>
        OPEN = 3,
        /// <summary>Animal has been manually classified as keep open.</summary>
        KEEPOPEN = 4,
    }

    /// <summary>Indicates the result of a pregnancy check.</summary>
    public enum PregnancyCheckResult
    {
        /// <summary>Animal is confirmed pregnant.</summary>
        PREGNANT = 1,
        /// <summary>Animal is confirmed not pregnant.</summary>
        NOT_PREGNANT = 2,
        /// <summary>Confirmed pregnant based on automatic rules, if manually 
        /// corrected productionstate is reset.</summary>
        AUTOMATIC_YES = 3,
        /// <summary>Reset by a resetting pregnancy check</summary>
        UNKNOWN = 4
    }    
}
