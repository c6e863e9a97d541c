/*
 * Holds a responder together with four optional times and three integer numbers. Every time setter
 * drops the fraction of a second and builds a new DateTime, so stored values have whole seconds
 * and an unspecified DateTimeKind. Equals, GetHashCode and ToString all read the same nine values,
 * and JSON goes through the converter named in the attribute.
 */
using System;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using com.obrovan.dweb.util;
using com.obrovan.agri.identifier;
using com.obrovan.agri.Serializer.Services.Labels.Domain;

namespace com.obrovan.agri.services.labels.domain
{
	/// <summary>
	/// The attribute makes Newtonsoft.Json use SmartTagInformationConverter whenever this type is
	/// written or read.
	/// </summary>
	[JsonConverter(typeof(SmartTagInformationConverter))]
	public class SmartTagInformation : AbstractServerDataObject
	{
        public int Id
		{ get; set; }

        /** The {@link Responder} object */
        public Responder Responder
		{ get; set; }

        public DateTime? FirstDetection
		{ 
            get
            {
                return firstDetection;
            }
            set
            {
                // Example: 10:15:30.750 is stored as 10:15:30, and the new DateTime has Kind
                // Unspecified even if the input was UTC or local. Null clears the field.
                if(value.HasValue)
                {
                    DateTime d = (DateTime)value;
                    firstDetection = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                }
                else
                {
                    firstDetection = null;
                }
            }
        }
        private DateTime? firstDetection;

        public DateTime? TimeOfMinuteZero
        {
            get
            {
                return timeOfMinuteZero;
            }
            set
            {
                // Same whole-second truncation as FirstDetection.
                if (value.HasValue)
                {
                    DateTime d = (DateTime)value;
                    timeOfMinuteZero = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                }
                else
                {
                    timeOfMinuteZero = null;
                }
            }
        }
        private DateTime? timeOfMinuteZero;

        public DateTime? CorrectedTimeOfMinuteZero
        {
            get
            {
                return correctedTimeOfMinuteZero;
            }
            set
            {
                // Same whole-second truncation as FirstDetection.
                if (value.HasValue)
                {
                    DateTime d = (DateTime)value;
                    correctedTimeOfMinuteZero = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                }
                else
                {
                    correctedTimeOfMinuteZero = null;
                }
            }
        }
        private DateTime? correctedTimeOfMinuteZero;

        public DateTime? TimeOfIndexZero
		{ 
            get
            {
                return timeOfIndexZero;
            }
            set
            {
                // Same whole-second truncation as FirstDetection.
                if (value.HasValue)
                {
                    DateTime d = (DateTime)value;
                    timeOfIndexZero = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                }
                else
                {
                    timeOfIndexZero = null;
                }
            }
        }
        private DateTime? timeOfIndexZero;

        public int HardwareVersion
		{ get; set; }

		public int SoftwareVersion
		{ get; set; }

		public int Capability
		{ get; set; }

		/// <summary>
		/// All numbers start at 0 and every reference, including the four times, at null.
		/// </summary>
		public SmartTagInformation() : this(0, null, null, null, null, null, 0, 0, 0) { }

		/// <summary>
		/// Each time goes through its property setter, so the whole-second truncation applies to
		/// values given here too.
		/// </summary>
		public SmartTagInformation(int id, Responder responder, DateTime? firstDetection, DateTime? timeOfMinuteZero, DateTime? correctedTimeOfMinuteZero, DateTime? timeOfIndexZero, int hardwareVersion, int softwareVersion, int capability)
		{
			Id = id;
			Responder = responder;
			FirstDetection = firstDetection;
			TimeOfMinuteZero = timeOfMinuteZero;
			CorrectedTimeOfMinuteZero = correctedTimeOfMinuteZero;
			TimeOfIndexZero = timeOfIndexZero;
			HardwareVersion = hardwareVersion;
			SoftwareVersion = softwareVersion;
			Capability = capability;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			// Reference comparison: the same instance is equal without checking any field.
			if (this == obj)
				return true;

			// An exact type match is required, so an instance of a derived class is never equal to
			// a SmartTagInformation.
			if (obj.GetType() != typeof(SmartTagInformation))
				return false;

			SmartTagInformation item = (SmartTagInformation)obj;
			// Times are compared as Unix epoch numbers of GetValueOrDefault, so a null time counts
			// as DateTime.MinValue and equals an explicit MinValue; the responder is compared with
			// its own Equals, and two null responders match.
			return Id == item.Id && (Responder == null ? item.Responder == null : Responder.Equals(item.Responder)) &&
				FirstDetection.GetValueOrDefault().ToUnixEpochTime() == item.FirstDetection.GetValueOrDefault().ToUnixEpochTime() &&
                TimeOfMinuteZero.GetValueOrDefault().ToUnixEpochTime() == item.TimeOfMinuteZero.GetValueOrDefault().ToUnixEpochTime() &&
                CorrectedTimeOfMinuteZero.GetValueOrDefault().ToUnixEpochTime() == item.CorrectedTimeOfMinuteZero.GetValueOrDefault().ToUnixEpochTime() &&
                TimeOfIndexZero.GetValueOrDefault().ToUnixEpochTime() == item.TimeOfIndexZero.GetValueOrDefault().ToUnixEpochTime() &&
                HardwareVersion == item.HardwareVersion && SoftwareVersion == item.SoftwareVersion && Capability == item.Capability;
		}

		public override int GetHashCode()
		{
            // The anonymous type combines the hash codes of all nine values in order.
            return new { Id, Responder, FirstDetection, TimeOfMinuteZero, CorrectedTimeOfMinuteZero, TimeOfIndexZero, HardwareVersion, SoftwareVersion, Capability }.GetHashCode();
        }

		public override string ToString()
		{
			// Null times and a null responder print as empty text, since string.Format writes null
			// arguments as empty.
			return string.Format("[SmartTagInformation: Id={0}, Responder={1}, FirstDetection={2}, TimeOfMinuteZero={3}, CorrectedTimeOfMinuteZero={4}, TimeOfIndexZero={5}, HardwareVersion={6}, SoftwareVersion={7}, Capability={8}]", Id, Responder, FirstDetection, TimeOfMinuteZero, CorrectedTimeOfMinuteZero, TimeOfIndexZero, HardwareVersion, SoftwareVersion, Capability);
		}
	}
}
