namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// What the notify recorders share: each callback kept as a line of text, in arrival order.
    /// </summary>
    public abstract class CallbackRecorder
    {
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        /// <summary>
        /// Takes the next callback, passing over those that start with one of <paramref name="skip"/>, waiting
        /// up to ten seconds in all: a stream that goes on past them does not hold the test up for ever.
        /// </summary>
        public string Next(params string[] skip)
        {
            var waited = Stopwatch.StartNew();
            string next;
            do
            {
                var left = TimeSpan.FromSeconds(10) - waited.Elapsed;
                next = left > TimeSpan.Zero && events.TryTake(out var taken, left) ? taken : "(none)";
            }
            while (skip.Any(next.StartsWith));

            return next;
        }

        protected void Add(string line) => events.Add(line);
    }
}
