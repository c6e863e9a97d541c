/*
 * Obsolete concentrate administration record and the base of the biological and cycle-period
 * variants; Equals requires this type or a subclass plus matching base fields.
 */
using System;

namespace com.obrovan.agri.services.feed.administration {

    [Obsolete("NormalConcentrateFeedAdministration is obsolete, please use the FeedDataCurrentDay and FeedDayTotals")]
    public class NormalConcentrateFeedAdministration : FeedAdministration {

        public override bool Equals (object obj) {
            return ((obj is NormalConcentrateFeedAdministration) && base.Equals (obj));
        }

        public override int GetHashCode () {
            return base.GetHashCode ();
        }
    }
}
