/*
 * Writes state changes and progress to the console; InitializeProcessCounter stores the total that
 * SetProgress needs before it can print percentages.
 */
using System;
using TaurusLibrary.Domain;

namespace TauproCmd
{
    public class CurrentState : ITaurusState
    {
        int _maxValue;

        public void SetState(State state)
        {
            Console.WriteLine(state.ToString());
        }

        public void InitializeProcessCounter(int maxValue)
        {
            _maxValue = maxValue;
        }

        public void SetProgress(int position)
        {
            if (_maxValue > 0)
            {
                // Integer math truncates: position 1 of 3 prints 33.
                Console.WriteLine("Progress: " + ((position * 100) / _maxValue));
            }
            else
            {
                Console.WriteLine("Count: " + position);
            }
        }
    }
}
