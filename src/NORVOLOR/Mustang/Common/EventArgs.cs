namespace NORVOLOR.Mustang.Common
{
    /// <summary>
    /// Event data holding one value.
    /// </summary>
    /// <typeparam name="T">The value's type.</typeparam>
    public class EventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="EventArgs{T}" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public EventArgs(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public T Value { get; }
    }
}
