/*
 * Obsolete record of a fixed feed amount for a livestock ID, feed type, livestock level and
 * profile group. Equals requires the exact same runtime type and all five properties equal, and
 * GetHashCode XORs those same five properties.
 */
using System;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.feed.profile;

namespace com.obrovan.agri.services.feed.fixedamount {

    [Obsolete("FixedAmount is obsolete, please use the AnimalFeedSettings")]
    public class FixedAmount {
        
        /// <summary>
        /// The ints start at 0, and Level and ProfileGroup start at their types' default values.
        /// </summary>
        public FixedAmount() {
        }
        
        /// <summary>
        /// The parameter names differ from the properties they fill: ID goes to LivestockID,
        /// AtLevel to Level, TypeFeedID to FeedTypeID, Profile to ProfileGroup and FeedAmount to
        /// Amount.
        /// </summary>
        public FixedAmount(int ID, LivestockLevel AtLevel, int TypeFeedID, FeedProfileGroup Profile, int FeedAmount) : 
            this() {
            this.LivestockID = ID;
            this.FeedTypeID = TypeFeedID;
            this.Level = AtLevel;
            this.ProfileGroup = Profile;
            this.Amount = FeedAmount;
        }
        
        public int LivestockID {
            get; set;
        }
        
        public int FeedTypeID {
            get; set;
        }
        
        public LivestockLevel Level {
            get; set;
        }
        
        public FeedProfileGroup ProfileGroup {
            get; set;
        }
        
         public int Amount {
            get; set;
        }
        
        public override bool Equals (object obj) {
            if(obj == null) {
                return false;
            }
            if (this == obj) {
                return true;
            }
            if (obj.GetType () != typeof(FixedAmount)) {
                return false;
            }
            FixedAmount other = (FixedAmount)obj;
            return this.LivestockID.Equals (other.LivestockID) &&
                this.FeedTypeID.Equals (other.FeedTypeID) &&
                this.Level.Equals (other.Level) &&
                this.ProfileGroup.Equals (other.ProfileGroup) &&
                this.Amount.Equals (other.Amount);	
        }	

        public override int GetHashCode () {
            return LivestockID.GetHashCode () ^
                FeedTypeID.GetHashCode () ^
                Level.GetHashCode () ^
                ProfileGroup.GetHashCode () ^
                Amount.GetHashCode ();
        }
    }
}
