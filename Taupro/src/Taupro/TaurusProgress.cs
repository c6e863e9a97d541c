/*
 * Single shared tracker that holds a state and two progress pairs and raises Changed with
 * a snapshot whenever one of them changes. Position and its maximum are reported through
 * FireChangedEvent. CurrentIndex and the counter total are reported through
 * FireChangedEventForProgressCounter, which also carries the position pair. That method reads
 * CurrentIndex.Value and _counter.Value, so InitProgressCounter or InitReadingCsv must run before
 * SetProgress callers expect step events. InitializeProcessCounter and SetProgress set both pairs.
 */
using TaurusLibrary.Domain;

namespace Taupro
{
    internal class TaurusProgress : ITaurusState
    {
        public event TaurusProgressChangedHandler Changed;
        private State _state;
        private int _pos;
        private int _maxPos;

        public State State
        {
            get
            {
                return _state;
            }

            set
            {
                // Setting the same state again fires nothing.
                if (value != this._state)
                {
                    _state = value;
                    this.FireChangedEvent();
                }
            }
        }

        public int Position
        {
            get
            {
                return this._pos;
            }

            set
            {
                if (value != this._pos)
                {
                    this._pos = value;
                    this.FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Created on first use by Current; the private constructor makes this the only instance.
        /// </summary>
        private static TaurusProgress _instance;

        private int? _currentIndex;

        public int? CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                if (_currentIndex != value)
                {
                    _currentIndex = value;
                    FireChangedEventForProgressCounter();
                }
            }
        }

        /// <summary>
        /// Total step count for the counter; null until InitProgressCounter runs.
        /// </summary>
        private int? _counter;

        private TaurusProgress()
        {
        }

        public static TaurusProgress Current
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaurusProgress();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Example: InitReadingCsv(500) sets position 0 of 500, state ReadCsv and counter 0
        /// of 500, then fires one counter event.
        /// </summary>
        public void InitReadingCsv(int maxPosition)
        {
            _maxPos = maxPosition;
            _pos = 0;
            InitProgressCounter(State.ReadCsv, maxPosition);
        }

        public void InitProgressCounter(State state, int counter)
        {
            // Writes _state directly and skips the State setter, so neither the equality check nor the
            // plain event happens; only the counter event fires.
            this._state = state;
            this._counter = counter;
            this._currentIndex = 0;
            this.FireChangedEventForProgressCounter();
        }

        private void FireChangedEvent()
        {
            if (this.Changed != null)
            {
                this.Changed(new TaurusProgressChangedArgs(this._state, this._pos, this._maxPos));
            }
        }

        private void FireChangedEventForProgressCounter()
        {
            if (this.Changed != null)
            {
                this.Changed(new TaurusProgressChangedArgs(this._state, this._pos, this._maxPos, CurrentIndex.Value, _counter.Value));
            }
        }

        public void SetState(State state)
        {
            // Goes through the setter, so the equality check applies.
            this.State = state;
        }


        public void InitializeProcessCounter(int maxValue)
        {
            // Keeps the current state and restarts the counter and the position at 0 of maxValue.
            _maxPos = maxValue;
            _pos = 0;
            InitProgressCounter(this.State, maxValue);
        }

        public void SetProgress(int position)
        {
            // Goes through the CurrentIndex setter, which fires the counter event with the position.
            _pos = position;
            this.CurrentIndex = position;
        }
    }
}
