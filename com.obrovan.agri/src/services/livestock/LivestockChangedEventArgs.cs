/*
 * Carries one livestock change to event handlers: which level it concerns, what kind of change it
 * is, and the animal before and after the change. It is a plain holder with read-write properties
 * and no checks, so any of them may be left null or at its default.
 */
using System;
using com.obrovan.dweb.io;

namespace com.obrovan.agri.services.livestock
{
    public class LivestockChangedEventArgs : System.EventArgs
    {
        #region member variables
 
        //enum of livestock, LEVEL_HERD or LEVEL_MFK
        private LivestockLevel m_Level;

        //type of event, remove, insert_success or modified
        private CHANGETYPE m_Type;

        //animal to delete, add or modify
        private Animal m_oldAnimal;

        /// <summary>
        /// The animal after the change; m_oldAnimal holds the animal as it was before.
        /// </summary>
        private Animal m_Animal;

        #endregion

        public LivestockChangedEventArgs()
        {

        }

        public LivestockLevel Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        public CHANGETYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public Animal AnimalObject
        {
            get { return m_Animal; }
            set { m_Animal = value; }
        }

        public Animal OldAnimalObject
        {
            get { return m_oldAnimal; }
            set { m_oldAnimal = value; }
        }

    }

}
