namespace NORVOLOR.Mustang.Common.log4net.Logging
{
    using global::log4net;
    using global::log4net.Core;

    /// <summary>
    /// Logging at levels <see cref="ILog"/> has no method for.
    /// </summary>
    public static class LogExtensions
    {
        /// <summary>
        /// Logs a message at the Notice level.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <param name="message">The message.</param>
        public static void Notice(this ILog log, object message)
        {
            log.Logger.Log(typeof(LogExtensions), Level.Notice, message, null);
        }
    }
}
