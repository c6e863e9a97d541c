/*
 * Summary of feed intake for one feed type on one date: amount consumed, number of visits and
 * duration. The setters are internal, so code outside the assembly sets values only through the
 * constructor or through FeedIntakeSummaryConverter. Equals compares all six properties under an
 * exact type match, while the hash leaves out Date.
 */
using com.obrovan.dweb.io;
using System;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Feed.Intake;

namespace com.obrovan.agri.services.feed.intake {
    
    [JsonConverter(typeof(FeedIntakeSummaryConverter))]
    public class FeedIntakeSummary : AbstractServerDataObject {
        public int ID { get; internal set; }
        public int FeedTypeID { get; internal set; }
        public int FeedConsumed { get; internal set; }
        public int NoVisits { get; internal set; }
        public int Duration { get; internal set; }
        /// <summary>
        /// DateTime.Equals compares ticks only, so two dates with the same ticks but different Kind
        /// count as equal.
        /// </summary>
        public DateTime Date { get; internal set; }
        
        /// <summary>
        /// The default instance has all counts at 0 and Date at DateTime.MinValue.
        /// </summary>
        public FeedIntakeSummary()
        {
        }
        
        public FeedIntakeSummary(int id, int feedTypeId, int feedConsumed, int noVisits, int duration, DateTime date) : this() {
            this.ID = id;
            this.FeedTypeID = feedTypeId;
            this.FeedConsumed = feedConsumed;
            this.NoVisits = noVisits;
            this.Duration = duration;
            this.Date = date;
        }
        
        public override bool Equals (object obj)
        {
            if (obj == null) {
                return false;
            }
            if (this == obj) {
                return true;
            }
            // The exact type check means an instance of a subclass never equals a
            // FeedIntakeSummary.
            if (obj.GetType () != typeof(FeedIntakeSummary)) {
                return false;
            }
            var other = (FeedIntakeSummary)obj;
            return ID == other.ID &&
                   FeedTypeID == other.FeedTypeID &&
                   FeedConsumed == other.FeedConsumed &&
                   NoVisits == other.NoVisits &&
                   Duration == other.Duration &&
                   Date.Equals(other.Date);
        }
        
        public override int GetHashCode ()
        {
            // Date is left out, which keeps the hash consistent with Equals. Ints hash to
            // themselves, so ID 1, FeedTypeID 2, FeedConsumed 3 and zero visits and duration give
            // 1^2^3 = 0.
            return ID.GetHashCode() ^
                   FeedTypeID.GetHashCode() ^
                   FeedConsumed.GetHashCode() ^
                   NoVisits.GetHashCode() ^
                   Duration.GetHashCode();
        }
        
        public override String ToString ()
        {
            return string.Format ("[FeedIntakeSummary: " +
                "ID={0}, " +
                "FeedTypeID={1}, " +
                "FeedConsumed={2}, " +
                "NoVisits={3}, " +
                "Duration={4}, " +
                "Date={5}]",
                ID, 
                FeedTypeID,
                FeedConsumed,
                NoVisits,
                Duration,
                Date);
        }
    }
}
