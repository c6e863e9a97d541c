/*
 * Holds a time of day as four integer parts that are set once and never change, and converts them
 * to a TimeSpan. Equality, hashing and the == and != operators all use the same four fields, so
 * equal times hash alike.
 */
using System;
using com.obrovan.dweb.Serializer.JavaClasses;
using Newtonsoft.Json;

namespace com.obrovan.dweb.JavaClasses {
    [JsonConverter(typeof(LocalTimeConverter))]
    public class LocalTime : IEquatable<LocalTime>
    {
        private readonly int _hourOfDay;
        private readonly int _minuteOfHour;
        private readonly int _secondOfMinute;
        private readonly int _millisOfSecond;

        public int HourOfDay => _hourOfDay;
        public int MinuteOfHour => _minuteOfHour;
        public int SecondOfMinute => _secondOfMinute;
        public int MillisOfSecond => _millisOfSecond;

        /// <summary>
        /// No range checks are made, so any int values are stored as given.
        /// </summary>
        public LocalTime(int hourOfDay, int minuteOfHour, int secondOfMinute, int millisOfSecond)
        {
            _hourOfDay = hourOfDay;
            _minuteOfHour = minuteOfHour;
            _secondOfMinute = secondOfMinute;
            _millisOfSecond = millisOfSecond;
        }

        public TimeSpan TimeSpan()
        {
            // The TimeSpan constructor folds out-of-range parts into the total, so minute 90 adds
            // one hour thirty.
            return new TimeSpan(0, _hourOfDay, _minuteOfHour, _secondOfMinute, _millisOfSecond);
        }

     
        public bool Equals(LocalTime other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return _hourOfDay == other._hourOfDay && _minuteOfHour == other._minuteOfHour && _secondOfMinute == other._secondOfMinute && _millisOfSecond == other._millisOfSecond;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Because exact runtime types are compared, a derived-class instance never equals a
            // plain LocalTime.
            return obj.GetType() == GetType() && Equals((LocalTime)obj);
        }
        
        public override int GetHashCode()
        {
            unchecked
            {
                // Overflow wraps inside unchecked; for 1:02:03.004 the steps give 1, 399, 158400,
                // then 62884804.
                var hashCode = _hourOfDay;
                hashCode = (hashCode * 397) ^ _minuteOfHour;
                hashCode = (hashCode * 397) ^ _secondOfMinute;
                hashCode = (hashCode * 397) ^ _millisOfSecond;
                return hashCode;
            }
        }

        public static bool operator ==(LocalTime left, LocalTime right)
        {
            // The static object.Equals returns true when both are null and false when only one is,
            // before it calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(LocalTime left, LocalTime right)
        {
            return !Equals(left, right);
        }
    }

}
