/*
 * Gives EventArgs-based handlers the Milking of a MilkingChangedEvent, reading evt.Milk once when
 * constructed.
 */
using System;
using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.services.milking
{
    public class MilkingChangedEventArgs : EventArgs
    {
        public Milking milking;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="evt"></param>
        public MilkingChangedEventArgs(MilkingChangedEvent evt)
        {
            this.milking = evt.Milk;
        }
    }
}
