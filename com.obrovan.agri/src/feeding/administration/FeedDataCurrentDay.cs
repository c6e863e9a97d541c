/*
 * Read-only snapshot of one animal's current feeding day for one feed type and location category:
 * balances, feeding speed, phase, three optional timestamps and an unreported amount. The setters
 * are internal, so only code in this assembly, such as the converter named on the class, fills the
 * fields, and outside callers can only read them. Equals, GetHashCode and ToString all walk the
 * same eleven fields.
 */
using com.obrovan.agri.Serializer.Feeding.Administration;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using System;

namespace com.obrovan.agri.feeding.administration
{
    /// <summary>
    /// Newtonsoft.Json sends reading and writing of this type through the named converter, so a new
    /// field is serialized only if that converter handles it.
    /// </summary>
    [JsonConverter(typeof(FeedDataCurrentDayConverter))]
    public class FeedDataCurrentDay : AbstractServerDataObject
    {
        private int _animalId;
        private int _feedTypeId;
        private FeedingLocationCategory _feedingLocationCategory;
        private int _cycleBalance;
        private int _periodBalance;
        private int _feedingSpeed;
        private int _phase;
        /// <summary>
        /// Nullable, so a time can be absent; Equals treats two nulls as equal and a null against a
        /// value as different.
        /// </summary>
        private DateTime? _currentPeriodStartTime;
        private DateTime? _lastCalculationTime;
        private DateTime? _lastTransactionTime;
        private int _unreportedAmount;

        public int AnimalId { get { return _animalId; } internal set { _animalId = value; } }

        public int FeedTypeId {get { return _feedTypeId; } internal set { _feedTypeId = value; } }

        public FeedingLocationCategory FeedingLocationCategory { get { return _feedingLocationCategory; } internal set {_feedingLocationCategory = value; }}

        public int CycleBalance { get { return _cycleBalance; } internal set {_cycleBalance = value; } }

        public int PeriodBalance { get { return _periodBalance; } internal set { _periodBalance = value; } }

        public int FeedingSpeed { get { return _feedingSpeed; } internal set { _feedingSpeed = value; } }

        public int Phase { get { return _phase; } internal set { _phase = value; } }

        public DateTime? CurrentPeriodStartTime { get { return _currentPeriodStartTime; } internal set { _currentPeriodStartTime = value; } }

        public DateTime? LastCalculationTime { get { return _lastCalculationTime; } internal set { _lastCalculationTime = value; } }

        public DateTime? LastTransactionTime { get { return _lastTransactionTime; } internal set { _lastTransactionTime = value; } }

        public int UnreportedAmount { get { return _unreportedAmount; } internal set { _unreportedAmount = value; } }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this == obj) return true;
            // Exact type match, so a subclass instance is never equal.
            if (obj.GetType() != typeof(FeedDataCurrentDay)) return false;

            var other = (FeedDataCurrentDay)obj;
            // Every field takes part, so two snapshots of the same animal differ as soon as any
            // balance changes.
            return _animalId == other._animalId && _feedTypeId == other._feedTypeId
                && _feedingLocationCategory == other._feedingLocationCategory && _cycleBalance == other._cycleBalance
                && _periodBalance == other._periodBalance && _feedingSpeed == other._feedingSpeed && _phase == other._phase
                && _currentPeriodStartTime == other._currentPeriodStartTime && _lastCalculationTime == other._lastCalculationTime
                && _lastTransactionTime == other._lastTransactionTime && _unreportedAmount == other._unreportedAmount;
        }

        public override int GetHashCode()
        {
            // The XOR of all eleven field hashes gives equal objects equal hashes, and a null
            // timestamp contributes 0; equal values cancel, so AnimalId 7 with FeedTypeId 7 adds
            // nothing.
            return _animalId.GetHashCode() ^ _feedTypeId.GetHashCode() ^ _feedingLocationCategory.GetHashCode() ^ _cycleBalance.GetHashCode()
                ^ _periodBalance.GetHashCode() ^ _feedingSpeed.GetHashCode() ^ _phase.GetHashCode() ^ _currentPeriodStartTime.GetHashCode()
                ^ _lastCalculationTime.GetHashCode() ^ _lastTransactionTime.GetHashCode() ^ _unreportedAmount.GetHashCode();
        }

        /// <summary>
        /// Null timestamps print as empty text in the formatted string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[FeedDataCurrentDay: animalId={0}, feedTypeId={1}, feedingLocationCategory={2}, cycleBalance={3}, periodBalance={4}, feedingSpeed={5}, phase={6}, currentPeriodStartTime={7}, lastCalculationTime={8}, lastTransactionTime={9}, unreportedAmount={10}]", _animalId, _feedTypeId, _feedingLocationCategory, _cycleBalance, _periodBalance, _feedingSpeed, _phase, _currentPeriodStartTime, _lastCalculationTime, _lastTransactionTime, _unreportedAmount);
        }
    }
}
