/*
 * Holds one rumination summary for an animal: its id, a date, a percentage and an attention flag,
 * serialized through RuminationAnimalSummaryConverter. The date setter drops fractions of seconds
 * on every assignment, including through the four-argument constructor. Equality and hashing both
 * use all four values.
 */
using System;
using com.obrovan.dweb.io;
using com.obrovan.agri.rumination.Serializer.Services.Rumination.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.rumination.services.rumination.domain
{
    [JsonConverter(typeof(RuminationAnimalSummaryConverter))]
    public class RuminationAnimalSummary : AbstractServerDataObject
    {
        private DateTime? m_summaryDate;

        public int AnimalId { get; set; }
        /// <summary>
        /// Date of this record is always in local time. It does not contain fractions of seconds.
        /// </summary>
        /// <value>The summary date.</value>
        public DateTime? SummaryDate
        {
            get
            {
                return m_summaryDate;
            }
            set
            {
                if (value != null)
                {
                    DateTime temp = value.Value;
                    // The six-part DateTime constructor yields Kind Unspecified, so a Local value
                    // read from JSON loses its Kind here; 10:15:30.750 becomes 10:15:30.
                    m_summaryDate = new DateTime(temp.Year, temp.Month, temp.Day, temp.Hour, temp.Minute, temp.Second); // removing fractions of seconds if needed
                }
                else
                {
                    m_summaryDate = null;
                }
            }
        }
        /// <summary>
        /// Rumination time(s) divided by 100 seconds converted to percentage. (integer only).
        /// </summary>
        public int Percentage {get;set;}
        /// <summary>
        /// Exceptional attention indication from the alarm evaluator. (-1=Low attention, 1=High atteniton).
        /// </summary>
        public short Attention { get; set; }

        /// <summary>
        /// The converter creates instances through this constructor and then sets the properties.
        /// </summary>
        public RuminationAnimalSummary() { }

        public RuminationAnimalSummary(int animalID, DateTime? summaryDate, int percentage, short attention) : this()
        {
            AnimalId = animalID;
            SummaryDate = summaryDate;
            Percentage = percentage;
            Attention = attention;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This is an exact type match, so a derived instance never equals a base one, even
            // with the same values.
            if (obj.GetType() != typeof(RuminationAnimalSummary))
            {
                return false;
            }

            RuminationAnimalSummary r = (RuminationAnimalSummary)obj;
            // A null date compares as default(DateTime), so a null date and DateTime.MinValue
            // count as equal; DateTime.Equals compares ticks only and ignores Kind.
            return SummaryDate.GetValueOrDefault().Equals(r.SummaryDate.GetValueOrDefault())
                    && AnimalId.Equals(r.AnimalId)
                    && Percentage.Equals(r.Percentage)
                    && Attention.Equals(r.Attention);
        }

        public override int GetHashCode()
        {
            // Uses the same GetValueOrDefault date as Equals, so equal objects get equal hashes.
            return AnimalId.GetHashCode() 
                ^ SummaryDate.GetValueOrDefault().GetHashCode()
                ^ Percentage.GetHashCode()
                ^ Attention.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[RuminationAnimalSummary: AnimalId={0}, SummaryDate={1}, Percentage={2}, Attention={3}]", AnimalId, SummaryDate, Percentage, Attention);
        }
    }
}
