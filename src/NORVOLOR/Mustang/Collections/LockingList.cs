namespace NORVOLOR.Mustang.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// A list several threads may use at once. A thread that holds <see cref="WriteLock"/> may
    /// add to and enumerate the list, and take the lock again; enumeration sees a copy.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class LockingList<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Gets the write lock, held until the returned object is disposed.
        /// </summary>
        public IDisposable WriteLock
        {
            get
            {
                rwLock.EnterWriteLock();
                return new Releaser(rwLock.ExitWriteLock);
            }
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item)
        {
            using (WriteLock)
            {
                items.Add(item);
            }
        }

        /// <summary>
        /// Gets an enumerator over a copy of the items.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            rwLock.EnterReadLock();
            try
            {
                return ((IEnumerable<T>)items.ToArray()).GetEnumerator();
            }
            finally
            {
                rwLock.ExitReadLock();
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private sealed class Releaser : IDisposable
        {
            private Action release;

            public Releaser(Action release)
            {
                this.release = release;
            }

            public void Dispose()
            {
                release?.Invoke();
                release = null;
            }
        }
    }
}
