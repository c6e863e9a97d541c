namespace com.obrovan.agri.services.labels.domain
{
    /**
	 * Contains constants representing the set bits of a SmartTag capabilities word.
	 */
    public class SmartTagCapabilities
    {
        /** private constructor to prevent anyone making an object of this class. */
        private SmartTagCapabilities(){}

        // SmartTag Base Functionality
        public static readonly int CAP_BASE_STATS_LOG = 1 << 0;
		public static readonly int CAP_BASE_RESET_LOG = 1 << 1;
		public static readonly int CAP_BASE_TRACE_LOG = 1 << 2;
		public static readonly int CAP_BASE_HALT_LOG = 1 << 3;
		public static readonly int CAP_BASE_COW_POSITION = 1 << 4;
		public static readonly int CAP_BASE_FIRMWARE_UPDATE = 1 << 5;
		// SmartTag Leg Functionality
		public static readonly int CAP_LEG_ACTIVITY = 1 << 8;
		public static readonly int CAP_LEG_LAY_TIME = 1 << 9;
		public static readonly int CAP_LEG_STANDUP_COUNTER = 1 << 10;
		public static readonly int CAP_LEG_STANDING_TIME = 1 << 11;
		public static readonly int CAP_LEG_WALKING_TIME = 1 << 12;
		public static readonly int CAP_LEG_ERROR_LOG = 1 << 13;
		// SmartTag Neck Functionality
		public static readonly int CAP_NECK_ACTIVITY = 1 << 16;
		public static readonly int CAP_NECK_EATING_TIME = 1 << 17;
		public static readonly int CAP_NECK_ERROR_LOG = 1 << 18;
		public static readonly int CAP_NECK_RUMINATION = 1 << 19;

        // convenience masks
		public static readonly int LEG_MASK = (CAP_LEG_ACTIVITY | CAP_LEG_LAY_TIME | CAP_LEG_STANDUP_COUNTER | CAP_LEG_STANDING_TIME | CAP_LEG_WALKING_TIME |  CAP_LEG_ERROR_LOG);
		public static readonly int NECK_MASK = (CAP_NECK_ACTIVITY | CAP_NECK_EATING_TIME |  CAP_NECK_ERROR_LOG | CAP_NECK_RUMINATION);
    }
}
