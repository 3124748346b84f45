// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    /// <summary>
    /// Holds the previous and current value of a state change.
    /// </summary>
    /// <typeparam name="T">The type of the state.</typeparam>
    public sealed class StateChanged<T>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="StateChanged{T}" /> class.
        /// </summary>
        /// <param name="previousState">The previous state.</param>
        /// <param name="currentState">The current state.</param>
        public StateChanged(T previousState, T currentState)
        {
            // No comparison is made, so previous and current may be equal; both are kept as given.
            PreviousState = previousState;
            CurrentState = currentState;
        }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        public T CurrentState { get; }

        /// <summary>
        /// Gets the previous state.
        /// </summary>
        public T PreviousState { get; }
    }
}
