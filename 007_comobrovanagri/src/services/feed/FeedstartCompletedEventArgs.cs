using com.obrovan.agri.services.feed.start;
using com.obrovan.agri.services.livestock;
using System;

namespace com.obrovan.agri.services.feed {

	public class FeedstartCompletedEventArgs : System.EventArgs {
		private int ID;

		private LivestockLevel Level;

		private DateTime dateLastResetDateTime;

		public FeedstartCompletedEventArgs(FeedStartCompletedEvent evt) {
			this.ID = evt.ID;
			this.Level = evt.Level;
			this.dateLastResetDateTime = evt.dateLastResetDateTime;
		}
	}

}
