/*
 * Event arguments that take the id, livestock level and last reset time from a
 * FeedStartCompletedEvent once, in the constructor, and expose them as readonly fields.
 */
using com.obrovan.agri.services.feed.start;
using com.obrovan.agri.services.livestock;
using System;

namespace com.obrovan.agri.services.feed {

	public class FeedstartCompletedEventArgs : System.EventArgs {
		public readonly int ID;

		public readonly LivestockLevel Level;

		public readonly DateTime dateLastResetDateTime;

		public FeedstartCompletedEventArgs(FeedStartCompletedEvent evt) {
			this.ID = evt.ID;
			this.Level = evt.Level;
			this.dateLastResetDateTime = evt.dateLastResetDateTime;
		}
	}

}
