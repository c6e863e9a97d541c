/*
 * Obsolete milk parlour concentrate administration record; it is equal only to an instance of this
 * type or a subclass whose base fields match, and it takes its hash from the base class.
 */
using System;

namespace com.obrovan.agri.services.feed.administration {

    [Obsolete("MilkParlourConcentrateFeedAdministration is obsolete, please use the FeedDataCurrentDay and FeedDayTotals")]
    public class MilkParlourConcentrateFeedAdministration : FeedAdministration {

        public override bool Equals (object obj) {
            return ((obj is MilkParlourConcentrateFeedAdministration) && base.Equals (obj));
        }

        public override int GetHashCode () {
            return base.GetHashCode ();
        }
    }
}
