/*
 * Obsolete concentrate administration record that adds cycle and period balances, both of which
 * can be set only inside the assembly. Equals requires both balances to match and then hands off
 * to the base Equals chain. GetHashCode reuses the base hash, which is built from ID and feed type
 * only.
 */
using System;

namespace com.obrovan.agri.services.feed.administration {

    [Obsolete("CyclePeriodFeedAdministration is obsolete, please use the FeedDataCurrentDay and FeedDayTotals")]
    public class CyclePeriodFeedAdministration : NormalConcentrateFeedAdministration {
        
        public int CycleBalance {
            get;
            internal set;
        }
        
        public int PeriodBalance {
            get;
            internal set;
        }

        public override bool Equals (object obj) {
            if (obj is CyclePeriodFeedAdministration) {
                CyclePeriodFeedAdministration other = (CyclePeriodFeedAdministration)obj;
                // The two integer balances are compared before the base chain, which also compares
                // four timestamps.
                if (other.CycleBalance == CycleBalance && other.PeriodBalance == PeriodBalance) {
                    return base.Equals (obj);
                }
            }
            return false;
        }

        public override int GetHashCode () {
            return base.GetHashCode ();
        }
    }
}
