/*
 * Event data for an activity change. The constructor casts the integer type code to ActivityType
 * and, only when that is Period, casts the activity to PeriodActivity; for every other code
 * periodActivity stays null.
 */
using System;
using com.obrovan.agri.activity;
using com.obrovan.agri.identifier;

namespace com.obrovan.agri.services.activity
{
    public class ActivityChangedEventArgs : EventArgs
    {

        public enum ActivityType : int
        {
            Period = 2
        };


        public ActivityType Type;

        public Responder responder;

        public PeriodActivity periodActivity;

        public ActivityChangedEventArgs(int Type, Responder responder, Activity activity)
        {
            // Casting an integer to an enum never throws, so codes other than 2 are kept as
            // unnamed ActivityType values.
            this.Type = (ActivityType)Type;
            this.responder = responder;

            this.periodActivity = null;
            switch (this.Type)
            {
                case ActivityType.Period:
                    // Throws InvalidCastException if a Period change carries an activity that is
                    // not a PeriodActivity.
                    this.periodActivity = (PeriodActivity)activity;
                    break;
            }
        }
    }
}
