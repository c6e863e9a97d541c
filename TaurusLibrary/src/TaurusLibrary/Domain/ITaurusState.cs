/*
 * Receives phase changes and progress counts during an export.
 */
namespace TaurusLibrary.Domain
{
    public interface ITaurusState
    {
        void SetState(State state);
        void InitializeProcessCounter(int maxValue);
        void SetProgress(int position);
    }
}
