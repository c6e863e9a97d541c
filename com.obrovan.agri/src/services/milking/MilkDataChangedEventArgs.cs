/*
 * Gives EventArgs-based handlers the MilkData of a MilkDataChangedEvent, taking the event's
 * milkData reference once at construction.
 */
using com.obrovan.agri.services.milking;
using System;

namespace com.obrovan.agri.services.milking
{
    public class MilkDataChangedEventArgs : EventArgs
    {
        public MilkData milkData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="evt"></param>
        public MilkDataChangedEventArgs(MilkDataChangedEvent evt)
        {
            milkData = evt.milkData;
        }
        
    }
}
