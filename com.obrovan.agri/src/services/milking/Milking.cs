using com.obrovan.agri.Serializer.Services.Milking;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;
using com.obrovan.agri.services.milking;

namespace com.obrovan.agri.services.milking
{
    [Serializable, JsonConverter(typeof(MilkingConverter))]
    public class Milking : AbstractServerDataObject
    {
        private int m_ID;                    // milking id as sent by AMS
        private int m_sessionID;             // sessionId sent by AMS	
        private int m_animalID;              // animalId

        private DateTime? m_dateVisit;          // date of visit based on start of visit
        private int m_milkYield;             // total milk yield of the session, unit .1 Kg (AMS does in grams)
        private int m_milkPlace;             // location of AMS
        private int m_milkSample;            // sample number for milking (note: reused by AMS)
        private int m_maxMilkSpeed;          // maximum milk speed, unit is gram/sec
        private int m_milkTime;              // time used for milking (seconds, rounded off)
        private int m_deadMilktime;          // waste time of milking (seconds, rounded off)
        private int m_attention;             // number of attachments needed
        private bool m_separated;            // separation mode ON/OFF
        private bool m_manual;               // 1 == manually identified
        private DateTime? m_startVisit;         // start of AMS visit
        private DateTime? m_endVisit;           // end of AMS visit
        private int m_attachments2Min;       // attachments after two minutes (log item 34)
        private int m_attachments;           // number of attachments for entire visit
        private bool m_manualDetached;       // cups were manually removed
        private bool m_manualAnimalInput;    // animal id was entered manually

        private int m_flowrate15;                    // flowrate at 15 seconds after attachment ('flow15' 0.1kg/min)
        private int m_flowrate30;                    // flowrate at 30 seconds after attachment ('flow30' 0.1kg/min)
        private int m_flowrate60;                    // flowrate at 60 seconds after attachment ('flow60' 0.1kg/min)
        private int m_flowrate120;                   // flowrate at 120 seconds after attachment ('flow120' 0.1kg/min)

        private int m_temperature;

        private int m_mixedConductivity;

        /// m_conductivity[Teat] values are the mastitis values taken from milk log with units:  .1 pS = .1E-11 siemens
        private int[] m_conductivity = new int[4];       // The indices are those of Teat: RF, RB, LB and LF

        private int m_interval;        // time in seconds between attachments
        private int m_session;

        private int m_expectedMilk;
        private int m_groupID;

        private int m_mixedConductivityAvg;

        public Milking()
        {
            m_dateVisit = new DateTime?(new DateTime());
            m_startVisit = new DateTime?(new DateTime());
            m_endVisit = new DateTime?(new DateTime());
        }

        /// <summary>
        /// id of the milking
        /// </summary>
        internal int Id
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// id of the session
        /// </summary>
        internal int SessionId
        {
            get { return m_sessionID; }
            set { m_sessionID = value; }

        }

        /// <summary>
        /// amount of time added due to failed attachments
        /// </summary>
        internal int DeadMilkTime
        {
            get { return m_deadMilktime; }
            set { m_deadMilktime = value; }
        }

        internal int Session
        {
            get
            {
                return m_session;
            }

            set
            {
                m_session = value;
            }
        }

        internal int ExpectedMilk
        {
            get
            {
                return m_expectedMilk;
            }

            set
            {
                m_expectedMilk = value;
            }
        }

        /// <summary>
        /// animalID of the animal
        /// </summary>
        public int AnimalID
        {
            get { return m_animalID; }
            set { m_animalID = value; }
        }

        public int GroupID
        {
            get
            {
                return m_groupID;
            }

            set
            {
                m_groupID = value;
            }
        }

        /// <summary>
        /// date of the milking (computed from start visit)
        /// </summary>
        public DateTime? DateVisit
        {
            get { return m_dateVisit; }
            set { m_dateVisit = value; }
        }

        /// <summary>
        /// unit is milliliters
        /// </summary>
        public int MilkYield
        {
            get { return m_milkYield; }
            set { m_milkYield = value; }
        }

        /// <summary>
        /// location of the AMS
        /// </summary>
        public int MilkPlace
        {
            get { return m_milkPlace; }
            set { m_milkPlace = value; }
        }

        /// <summary>
        /// unit is 0.1 Kg or milliliters?
        /// </summary>
        public int MilkSample
        {
            get { return m_milkSample; }
            set { m_milkSample = value; }
        }

        /// <summary>
        /// value is 0.1 Kg per min
        /// </summary>
        public int MaxMilkSpeed
        {
            get { return m_maxMilkSpeed; }
            set { m_maxMilkSpeed = value; }
        }

        /// <summary>
        /// time for milking in seconds
        /// </summary>
        public int MilkTime
        {
            get { return m_milkTime; }
            set { m_milkTime = value; }
        }

        /// <summary>
        /// amount of attention needed while milking
        /// </summary>
        public int Attention
        {
            get { return m_attention; }
            set { m_attention = value; }
        }

        /// <summary>
        /// flag that indicates if milk was separated
        /// </summary>
        public bool Separated
        {
            get { return m_separated; }
            set { m_separated = value; }
        }

        /// <summary>
        /// flag that indicates if cow was identified manually
        /// </summary>
        public bool Manual
        {
            get { return m_manual; }
            set { m_manual = value; }
        }

        /// <summary>
        /// datetime that indicates start of the milking
        /// </summary>
        public DateTime? StartVisit
        {
            get { return m_startVisit; }
            set { m_startVisit = value; }
        }

        /// <summary>
        /// datetime that indicates end of the milking
        /// </summary>
        public DateTime? EndVisit
        {
            get { return m_endVisit; }
            set { m_endVisit = value; }
        }

        /// <summary>
        /// count of teats that were attached in 2 mins
        /// </summary>
        public int Attachments2Min
        {
            get { return m_attachments2Min; }
            set { m_attachments2Min = value; }
        }

        /// <summary>
        /// count of teats that were attached during the milking
        /// </summary>
        public int Attachments
        {
            get { return m_attachments; }
            set { m_attachments = value; }
        }

        /// <summary>
        /// flag that indicates if the cups have been removed manually
        /// </summary>
        public bool ManualDetached
        {
            get { return m_manualDetached; }
            set { m_manualDetached = value; }
        }

        /// <summary>
        /// flag that indicates if the animal was identified manually
        /// </summary>
        public bool ManualAnimalNoInput
        {
            get { return m_manualAnimalInput; }
            set { m_manualAnimalInput = value; }
        }

        /// <summary>
        /// unit is .1 Kg of milk per minute
        /// </summary>
        public int Flowrate15
        {
            get { return m_flowrate15; }
            set { m_flowrate15 = value; }
        }

        /// <summary>
        /// unit is .1 Kg of milk per minute
        /// </summary>
        public int Flowrate30
        {
            get { return m_flowrate30; }
            set { m_flowrate30 = value; }
        }

        /// <summary>
        /// unit is .1 Kg of milk per minute
        /// </summary>
        public int Flowrate60
        {
            get { return m_flowrate60; }
            set { m_flowrate60 = value; }
        }

        /// <summary>
        /// unit is .1 Kg of milk per minute
        /// </summary>
        public int Flowrate120
        {
            get { return m_flowrate120; }
            set { m_flowrate120 = value; }
        }

        /// <summary>
        /// unit is not defined
        /// </summary>
        public int Temperature
        {
            get { return m_temperature; }
            set { m_temperature = value; }
        }

        /// <summary>
        /// unit is not defined
        /// </summary>
        public int MixedConductivity
        {
            get { return m_mixedConductivity; }
            set { m_mixedConductivity = value; }
        }

        public int MixedConductivityAvg
        {
            get
            {
                return m_mixedConductivityAvg;
            }

            set
            {
                m_mixedConductivityAvg = value;
            }
        }

        public int getConductivity(Teat teat)
        {
            if ((int)teat < m_conductivity.Length && (int)teat >= 0)
            {
                return m_conductivity[(int)teat];
            }
            return 0;
        }

        public void setConductivity(Teat teat, int value)
        {
            if ((int)teat < m_conductivity.Length && (int)teat >= 0)
            {
                m_conductivity[(int)teat] = value;
            }
        }

        /// <summary>
        /// time interval between milkings in same or different session
        /// </summary>
        public int Interval { get => m_interval; set => m_interval = value; }

        /// <summary>
        /// javadoc from obrovan.dweb.io.AbstractServerObject
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is Milking)) return false;

            Milking other = (Milking)obj;

            if (m_ID != other.m_ID)
                return false;

            if (m_sessionID != other.m_sessionID)
                return false;

            if (m_animalID != other.m_animalID)
                return false;

            if (m_attachments != other.m_attachments)
                return false;

            if (m_attachments2Min != other.m_attachments2Min)
                return false;

            if (m_attention != other.m_attention)
                return false;

            if (m_dateVisit ==  null)
            {
                if (other.m_dateVisit != null)
                    return false;
            }
            else if (!m_dateVisit.Equals(other.m_dateVisit))
                return false;

            if (m_deadMilktime != other.m_deadMilktime)
                return false;

            if (m_endVisit == null)
            {
                if (other.m_endVisit != null)
                    return false;
            }
            else if (!m_endVisit.Equals(other.m_endVisit))
                return false;

            if (m_flowrate120 != other.m_flowrate120)
                return false;

            if (m_flowrate15 != other.m_flowrate15)
                return false;

            if (m_flowrate30 != other.m_flowrate30)
                return false;

            if (m_flowrate60 != other.m_flowrate60)
                return false;

            if (m_groupID != other.m_groupID)
                return false;

            if (m_interval != other.m_interval)
                return false;

            if (m_manual != other.m_manual)
                return false;

            if (m_manualAnimalInput != other.m_manualAnimalInput)
                return false;

            if (m_manualDetached != other.m_manualDetached)
                return false;

            if (m_milkPlace != other.m_milkPlace)
                return false;

            if (m_maxMilkSpeed != other.m_maxMilkSpeed)
                return false;

            if (m_milkSample != other.m_milkSample)
                return false;

            if (m_milkTime != other.m_milkTime)
                return false;

            if (m_milkYield != other.m_milkYield)
                return false;

            if (m_mixedConductivity != other.m_mixedConductivity)
                return false;

            if (m_separated != other.m_separated)
                return false;

            if (m_startVisit == null)
            {
                if (other.m_startVisit != null)
                    return false;
            }
            else if (!m_startVisit.Equals(other.m_startVisit))
                return false;

            if (m_temperature != other.m_temperature)
                return false;

            if (m_session != other.m_session)
                return false;

            if (m_mixedConductivityAvg != other.m_mixedConductivityAvg)
                return false;

            return true;
        }

        /// <summary>
        /// javadoc from obrovan.dweb.io.AbstractServerObject
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

}
