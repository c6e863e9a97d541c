/*
 * Read-only per-day totals for one animal, feed type and location category, also carrying the feed
 * day start, group and location, with total, fed, skipped and curve amounts. The setters are
 * internal, so only code in this assembly, such as the converter named on the class, assigns
 * values. Equals, GetHashCode and ToString walk the same ten fields.
 */
using com.obrovan.agri.Serializer.Feeding.Administration;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.feeding.administration
{
    /// <summary>
    /// Serialization goes through the named converter instead of Newtonsoft.Json's default property
    /// mapping.
    /// </summary>
    [JsonConverter(typeof(FeedDayTotalsConverter))]
    public class FeedDayTotals : AbstractServerDataObject
    {
        private int _animalId;
        private int _feedTypeId;
        private FeedingLocationCategory _feedingLocationCategory;
        /// <summary>
        /// Nullable, so a missing day start stays null, and Equals treats two nulls as equal.
        /// </summary>
        private DateTime? _feedDayStart;
        private int _groupId;
        private int _locationId;
        private int _feedTotal;
        private int _feedTotalFed;
        private int _feedTotalSkipped;
        private int _feedTotalCurve;

        public int AnimalId { get { return _animalId; } internal set { _animalId = value; } }

        public int FeedTypeId { get { return _feedTypeId; } internal set { _feedTypeId = value; } }

        public FeedingLocationCategory FeedingLocationCategory { get { return _feedingLocationCategory; } internal set { _feedingLocationCategory = value; } }

        public DateTime? FeedDayStart {get { return _feedDayStart; } internal set { _feedDayStart = value; } }

        public int GroupId { get { return _groupId; } internal set { _groupId = value; } }

        public int LocationId { get { return _locationId; } internal set { _locationId = value; } }

        public int FeedTotal { get { return _feedTotal; } internal set { _feedTotal = value; } }

        public int FeedTotalFed { get { return _feedTotalFed; } internal set { _feedTotalFed = value; } }

        public int FeedTotalSkipped { get { return _feedTotalSkipped; } internal set { _feedTotalSkipped = value; } }

        public int FeedTotalCurve { get { return _feedTotalCurve; } internal set { _feedTotalCurve = value; } }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this == obj) return true;
            // The exact type check keeps subclass instances from comparing equal.
            if (obj.GetType() != typeof(FeedDayTotals)) return false;

            var other = (FeedDayTotals)obj;
            // All ten fields must match, including the nullable day start through lifted equality.
            return _animalId == other._animalId && _feedTypeId == other._feedTypeId && _feedingLocationCategory == other._feedingLocationCategory
                && _feedDayStart == other._feedDayStart && _groupId == other._groupId && _locationId == other._locationId
                && _feedTotal == other._feedTotal && _feedTotalFed == other._feedTotalFed && _feedTotalSkipped == other._feedTotalSkipped
                && _feedTotalCurve == other._feedTotalCurve;
        }

        public override int GetHashCode()
        {
            // The XOR of the field hashes gives equal objects equal hashes, and a null day start
            // adds 0; two equal values, such as GroupId 3 and LocationId 3, cancel out.
            return _animalId.GetHashCode() ^ _feedTypeId.GetHashCode() ^ _feedingLocationCategory.GetHashCode() ^_feedDayStart.GetHashCode()
                ^ _groupId.GetHashCode() ^ _locationId.GetHashCode() ^ _feedTotal.GetHashCode() ^ _feedTotalFed.GetHashCode()
                ^ _feedTotalSkipped.GetHashCode() ^ _feedTotalCurve.GetHashCode();
        }

        public override string ToString()
        {
            // The format string is split across two literals, and placeholders 0 to 9 follow the
            // order of the argument list.
            return string.Format("[FeedDayTotals: animalId={0}, feedTypeId={1}, feedingLocationCategory={2}, feedDayStart={3}, groupId={4}, "
                + "locationId={5}, feedTotal={6}, feedTotalFed={7}, feedTotalSkipped={8}, feedTotalCurve={9}]", _animalId, _feedTypeId, _feedingLocationCategory, _feedDayStart, _groupId, _locationId,
                _feedTotal, _feedTotalFed, _feedTotalSkipped, _feedTotalCurve);
        }
    }
}
