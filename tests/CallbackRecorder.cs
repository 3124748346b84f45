namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;

    /// <summary>
    /// What the notify recorders share: each callback kept as a line of text, in arrival order.
    /// </summary>
    public abstract class CallbackRecorder
    {
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        /// <summary>
        /// Takes the next callback, waiting up to ten seconds for it, passing over those that start with one of <paramref name="skip"/>.
        /// </summary>
        public string Next(params string[] skip)
        {
            string next;
            do
            {
                next = events.TryTake(out var taken, TimeSpan.FromSeconds(10)) ? taken : "(none)";
            }
            while (skip.Any(next.StartsWith));

            return next;
        }

        protected void Add(string line) => events.Add(line);
    }
}
