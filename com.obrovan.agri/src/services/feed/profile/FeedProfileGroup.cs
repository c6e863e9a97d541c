using System;

namespace com.obrovan.agri.services.feed.profile
{
    /// <summary>
    /// This enum is the profilecategory to distinguish between the FeedingSequence and the MilkParlorFeedingSequence
    /// </summary>
     [Obsolete("FeedProfileGroup is absolete")]
    public enum FeedProfileGroup 
    {
        /// <summary>
        /// Normal concentrate
        /// </summary>
        NORMAL_CONCENTRATE = 1,

        /// <summary>
        /// Milkparlour concentrate
        /// </summary>
        MILK_PARLOUR_CONCENTRATE = 2
    }
}
