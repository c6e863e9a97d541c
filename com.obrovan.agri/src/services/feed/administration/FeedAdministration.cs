/*
 * Abstract base for obsolete feed administration records keyed by ID and feed type. It holds two
 * arrays of MAX_HISTORY ints, FeedTotal and TotalFed, indexed by a Feed_History value cast to int;
 * the Today and Yesterday properties read fixed slots of these arrays. Four nullable timestamps
 * record resets, transactions and calculations. Equality covers ID, feed type and the four
 * timestamps but not the arrays. The hash uses only ID and feed type, so equal objects always hash
 * alike.
 */
using System;

namespace com.obrovan.agri.services.feed.administration {

    [Obsolete("FeedAdministration is obsolete, please use the FeedDataCurrentDay and FeedDayTotals")]
    public abstract class FeedAdministration {

        /// <summary>
        /// The arrays have 8 slots, so a Feed_History value that casts to anything outside 0 to 7
        /// makes the getters throw IndexOutOfRangeException.
        /// </summary>
        protected const int MAX_HISTORY = 8;

        /// <summary>
        /// Both arrays are allocated here, so the getters see null only if the internal setters
        /// later replace an array.
        /// </summary>
        protected FeedAdministration () {
            FeedTotal = new int[MAX_HISTORY];
            TotalFed = new int[MAX_HISTORY];
        }
        
        public int ID {
            get; 
            internal set;
        }
        
        public int FeedType {
            get; 
            internal set;
        }
        
        public int PreviousFeedTotal {
            get {
                return GetFeedTotal (Feed_History.YESTERDAY);
            }
        }
        
        public int CurrentFeedTotal {
            get {
                return GetFeedTotal (Feed_History.TODAY);
            }
        }
        
        public int CurrentTotalFed {
            get {
                return GetTotalFed (Feed_History.TODAY);
            }
        }
        
        public int PreviousTotalFed {
            get {
                return GetTotalFed (Feed_History.YESTERDAY);
            }
        }

        /// <summary>
        /// The day enum is used directly as the array index, with no range check.
        /// </summary>
        public int GetFeedTotal (Feed_History day) {
            return FeedTotal[(int)day];
        }


        public int GetTotalFed (Feed_History day) {
            return TotalFed[(int)day];
        }


        public DateTime? LastAdministrationResetDateTime {
            get;
            internal set;
        }
        
        public DateTime? LastFeedTransactionDateTime {
            get;
            internal set;
        }
        
        public DateTime? LastCalculationDateTime {
            get;
            internal set;
        }
        
        public DateTime? LastTotalFedResetDateTime {
            get;
            internal set;
        }
        
        /// <summary>
        /// The setters are internal; an array shorter than 8 makes the getters throw for the higher
        /// indexes.
        /// </summary>
        internal int[] TotalFed {
            get; 
            set;
        }
        
        internal int[] FeedTotal {
            get; 
            set;
        }
        
        public override bool Equals (object obj) {
            if (obj is FeedAdministration) {
                FeedAdministration other = (FeedAdministration)obj;
                if (other.ID == ID && other.FeedType == FeedType) {
                    // Each timestamp check works the same way: if this value is set, it must equal
                    // the other's value; if it is null, the other must be null too. Both null
                    // counts as equal, and exactly one null counts as not equal.
                    if (LastAdministrationResetDateTime.HasValue ? LastAdministrationResetDateTime.Equals (other.LastAdministrationResetDateTime) : !other.LastAdministrationResetDateTime.HasValue) {
                        if (LastFeedTransactionDateTime.HasValue ? LastFeedTransactionDateTime.Equals (other.LastFeedTransactionDateTime) : !other.LastFeedTransactionDateTime.HasValue) {
                            if (LastCalculationDateTime.HasValue ? LastCalculationDateTime.Equals (other.LastCalculationDateTime) : !other.LastCalculationDateTime.HasValue) {
                                if (LastTotalFedResetDateTime.HasValue ? LastTotalFedResetDateTime.Equals (other.LastTotalFedResetDateTime) : !other.LastTotalFedResetDateTime.HasValue) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }

        public override int GetHashCode () {
            // The arrays and timestamps are left out of the hash; this is consistent because equal
            // objects always share ID and feed type.
            return ID.GetHashCode () ^ FeedType.GetHashCode ();
        }
    }
}
