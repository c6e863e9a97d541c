/*
 * Looks up an optional feed start time for a feeding location category.
 */
using System;

namespace com.obrovan.agri.feeding.start
{
    public interface IFeedStartService
    {
        Nullable<TimeSpan> GetFeedStartTime(FeedingLocationCategory feedingLocationCategory);
    }
}
