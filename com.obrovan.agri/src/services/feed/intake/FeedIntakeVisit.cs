/*
 * A Visit extended with a feed type and an amount, with JSON handled by FeedIntakeVisitConverter.
 * Equals requires the Visit comparison to pass and the feed type and amount to match, while the
 * hash comes from Visit alone.
 */
using com.obrovan.agri.services.visit;
using System;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Feed.Intake;
namespace com.obrovan.agri.services.feed.intake {

    [JsonConverter(typeof(FeedIntakeVisitConverter))]
    public class FeedIntakeVisit : Visit {

        public int FeedType {
            get; set;
        }
        
        public int Amount {
            get; set;
        }

        public FeedIntakeVisit() 
                : base() {
        }
        
        /// <summary>
        /// The first five arguments go to the Visit constructor; only the feed type and amount are
        /// stored here.
        /// </summary>
        public FeedIntakeVisit(int id, int animalID, int stationID, DateTime startTime, 
                DateTime endTime, int feedType, int amount)
                                : base(id, animalID, stationID, startTime, endTime) {
            this.FeedType = feedType;
            this.Amount = amount;
        }
        
        public override bool Equals (object obj) {
            if (obj == null) {
                return false;
            }
            if (obj == this) {
                return true;
            }
            // The is test accepts subclasses as well as FeedIntakeVisit itself.
            if (obj is FeedIntakeVisit) {
                FeedIntakeVisit other = (FeedIntakeVisit) obj;
                return base.Equals (obj) && 
                        this.FeedType.Equals (other.FeedType) &&
                        this.Amount.Equals (other.Amount);
                }
            return false;
        }

        public override int GetHashCode () {
            // FeedType and Amount are not hashed, so visits that differ only in these two values
            // share a hash.
            return base.GetHashCode ();
        }
    }
}
