using com.obrovan.agri.Serializer.Services.Milking;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace com.obrovan.agri.services.milking
{
    [Serializable, JsonConverter(typeof(MilkDataConverter))]
    public class MilkData : AbstractServerDataObject
    {
        private int m_animalID;

        private int m_noOfSeparations;
        private int m_noOfTimesSeparated;
        private DateTime? m_dateEndSeparation;
        private DateTime? m_dateLastReset;
        private int m_totalMilk;
        private int m_dayProduction;
        private int m_rollAvgDayProduction;
        private int m_rollAvgMixedConductivity;
        private int[] m_rollAvgConductivity;
        private int m_rollAvgTemperature;
        private int m_illnessCode;
        bool m_manualRelease;
        bool m_colostrum;
        private int m_temperature;

        public MilkData()
        {
            m_rollAvgConductivity = new int[4];

            m_dateEndSeparation = null;
            m_dateLastReset = null;

        }

        /// <summary>
        /// ID of the animal
        /// </summary>
        public int AnimalID 
        { 
            get { return m_animalID; } 
            set { m_animalID = value; }
        }
      
        /// <summary>
        /// holds the number of separations
        /// </summary>
        public int NoOfSeparations 
        { 
            get { return m_noOfSeparations; } 
            set { m_noOfSeparations = value; } 
        }

        /// <summary>
        /// holds the number of times milk was separated
        /// </summary>
        public int NoOfTimesSeparated 
        { 
            get { return m_noOfTimesSeparated; } 
            set { m_noOfTimesSeparated = value; } 
        }

        /// <summary>
        /// holds the end date of medication
        /// </summary>
        public DateTime? DateEndSeparation 
        { 
            get { return m_dateEndSeparation; } 
            set { m_dateEndSeparation = value; } 
        }

        /// <summary>
        /// holds the last reset day of the animal
        /// </summary>
        public DateTime? DateLastReset 
        { 
            get { return m_dateLastReset; } 
            set { m_dateLastReset = value; } 
        }
      
        /// <summary>
        /// holds the total milk yield for the time between dateLastReset and Now
        /// </summary>
        public int TotalMilk 
        { 
            get { return m_totalMilk; } 
            set { m_totalMilk = value; } 
        }
     
        /// <summary>
        /// holds the total milk yield for the animal of the current day
        /// </summary>
        public int DayProduction 
        { 
            get { return m_dayProduction; } 
             internal set { m_dayProduction = value; } 
        }

        /// <summary>
        /// holds the calculated day production value for the animal, based on the last 3 day's milking info
        /// </summary>
        public int RollAvgDayProduction 
        { 
            get { return m_rollAvgDayProduction; }
             internal set { m_rollAvgDayProduction = value; } 
        }

        /// <summary>
        /// holds the calculated value for mixed conductivity, based on the last 3 day's milking info
        /// </summary>
        public int RollAvgMixedConductivity 
        {
            get { return m_rollAvgMixedConductivity; }
             set { m_rollAvgMixedConductivity = value; }
        }

        public int getRollAvgConductivity(Teat teat)
        {
            if ((int)teat < m_rollAvgConductivity.Length && (int)teat >= 0)
            {
                return m_rollAvgConductivity[(int)teat];
            }

            return 0;
        }

        public void putRollAvgConductivity(Teat teat, int value)
        {
            if ((int)teat < m_rollAvgConductivity.Length && (int)teat >= 0)
            {
                m_rollAvgConductivity[(int)teat] = value;
            }
        }

        /// <summary>
        /// holds the calculated temperature based on the last 3 day's milking info
        /// </summary>
        public int RollAvgTemperature 
        {
             get { return m_rollAvgTemperature; }
             internal set { m_rollAvgTemperature = value; } 
        }

        /// <summary>
        /// holds the illness code for reason of milk being released
        /// </summary>
        public int IllnessCode 
        {
             get { return m_illnessCode; }
             set { m_illnessCode = value; }
        }

        /// <summary>
        /// vets can override the system (hence this is a manual flag created in TarmosDB)
        /// </summary>
        public bool ManualRelease 
        {
             get { return m_manualRelease; }
             set { m_manualRelease = value; }
        }

        /// <summary>
        /// enables the colostrum option, allowing the settings to be overridden
        /// </summary>
        public bool Colostrum 
        {
             get { return m_colostrum; }
             set { m_colostrum = value; } 
        }

        /// <summary>
        /// holds the illness related temperature measurement for the cow
        /// </summary>
        public int Temperature 
        {
             get { return m_temperature; }
             internal set { m_temperature = value; }
        }

        /// <summary>
        /// javadoc from obrovan.dweb.io.AbstractServerObject
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is MilkData)) return false;

            MilkData other = (MilkData)obj;

            if (m_animalID != other.m_animalID)
                return false;

            if (m_dateEndSeparation == null)
            {
                if (other.m_dateEndSeparation != null)
                    return false;
            }
            else if (!m_dateEndSeparation.Equals(other.m_dateEndSeparation))
                return false;

            if (m_dateLastReset == null)
            {
                if (other.m_dateLastReset != null)
                    return false;
            }
            else if (!m_dateLastReset.Equals(other.m_dateLastReset))
                return false;

            if (m_dayProduction != other.m_dayProduction)
                return false;

            if (m_noOfSeparations != other.m_noOfSeparations)
                return false;

            if (m_noOfTimesSeparated != other.m_noOfTimesSeparated)
                return false;

            if (m_rollAvgDayProduction != other.m_rollAvgDayProduction)
                return false;

            if (m_rollAvgMixedConductivity != other.m_rollAvgMixedConductivity)
                return false;

            if (m_rollAvgTemperature != other.m_rollAvgTemperature)
                return false;

            if (!m_rollAvgConductivity.SequenceEqual(other.m_rollAvgConductivity))
                return false;

            if (m_totalMilk != other.m_totalMilk)
                return false;

            if (m_illnessCode != other.m_illnessCode)
                return false;

            if (m_manualRelease != other.m_manualRelease)
                return false;

            if (m_temperature != other.m_temperature)
                return false;

            if (m_colostrum != other.m_colostrum)
                return false;

            return true;
        }

        /// <summary>
        /// javadoc from obrovan.dweb.io.AbstractServerObject
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + m_animalID;
        }
    }
}
