namespace NORVOLOR.Mustang.Utilities
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Extensions of dictionaries.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets a read-only copy of a dictionary, which later changes to it do not reach.
        /// </summary>
        /// <typeparam name="TKey">The key type.</typeparam>
        /// <typeparam name="TValue">The value type.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <returns>The read-only copy.</returns>
        public static ReadOnlyDictionary<TKey, TValue> ToReadOnlyDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            return new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>(dictionary));
        }
    }
}
