/*
 * Obsolete concentrate administration record that adds a biological balance. It is equal to
 * another only when the balances match and the base checks pass. Its hash comes from the base
 * class, so the balance does not affect it, and equal objects still share a hash.
 */
using System;

namespace com.obrovan.agri.services.feed.administration {

    [Obsolete("BiologicalFeedAdministration is obsolete, please use the FeedDataCurrentDay and FeedDayTotals")]
    public class BiologicalFeedAdministration : NormalConcentrateFeedAdministration {
        
        public int BiologicalBalance {
            get;
            internal set;
        }

        public override bool Equals (object obj) {
            // base.Equals checks the NormalConcentrateFeedAdministration type and then the
            // FeedAdministration fields.
            return ((obj is BiologicalFeedAdministration) && (BiologicalBalance == ((BiologicalFeedAdministration)obj).BiologicalBalance) && base.Equals (obj));
        }

        public override int GetHashCode () {
            return base.GetHashCode ();
        }
    }
}
