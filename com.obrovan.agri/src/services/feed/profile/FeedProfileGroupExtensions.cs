/*
 * Maps a profile group to a feeding location: MILK_PARLOUR_CONCENTRATE maps to MILK_PARLOUR, and
 * every other group maps to OTHER.
 */
using com.obrovan.agri.feeding;

namespace com.obrovan.agri.services.feed.profile {
    
    static class FeedProfileGroupExtensions {
        public static FeedingLocationCategory GetFeedingLocationCategory(this FeedProfileGroup profileGroup) {
            if (profileGroup == FeedProfileGroup.MILK_PARLOUR_CONCENTRATE) {
                return FeedingLocationCategory.MILK_PARLOUR;
            }
            return FeedingLocationCategory.OTHER;
        }
    }
}
