namespace Taupro
{
    public delegate void TaurusProgressChangedHandler(TaurusProgressChangedArgs e);

    /// <summary>
    ///     Arguments on progress changed.
    /// </summary>
    public class TaurusProgressChangedArgs
    {
        // fields
        private TaurusLibrary.Domain.State _state;
        private int _pos;
        private int _maxPos;
        private int _currentIndex;
        private int _counter;

        // properties
        /// <summary>
        ///     Gets the State.
        /// </summary>
        public TaurusLibrary.Domain.State State { get { return _state; } }
        /// <summary>
        ///     Gets the current position in the RumenWave.
        /// </summary>
        public int Position { get { return _pos; } }
        /// <summary>
        ///     Gets the maximal position in the RumenWave.
        /// </summary>
        public int MaxPosition { get { return _maxPos; } }
        /// <summary>
        ///     Gets the loop counter.
        /// </summary>
        public int Counter { get { return _counter; } }
        /// <summary>
        ///     Gets the current index.
        /// </summary>
        public int CurrentIndex { get { return _currentIndex; } }

        // constructor
        public TaurusProgressChangedArgs(TaurusLibrary.Domain.State state, int pos, int maxPos)
        {
            _state = state;
            _pos = pos;
            _maxPos = maxPos;
        }

        // constructor
        public TaurusProgressChangedArgs(TaurusLibrary.Domain.State state, int pos, int maxPos, int currentIndex, int counter)
        {
            _state = state;
            _pos = pos;
            _maxPos = maxPos;
            _currentIndex = currentIndex;
            _counter = counter;
        }



    }
}
