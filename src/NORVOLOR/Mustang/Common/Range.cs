namespace NORVOLOR.Mustang.Common
{
    /// <summary>
    /// A range of values from a minimum to a maximum.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public class Range<T>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="Range{T}" /> class.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        public T Min { get; }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        public T Max { get; }
    }
}
