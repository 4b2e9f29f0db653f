using System;

namespace PlanBrowser
{
    /// <summary>
    /// Provides time-based services, including a mechanism to override the current
    /// system time for testing or debugging purposes.
    /// </summary>
    internal static class TimeProvider
    {
        /// <summary>
        /// Only SetOverride assigns this and nothing clears it, so once set the override lasts for
        /// the process lifetime.
        /// </summary>
        private static DateTime? _overrideNow;

        /// <summary>
        /// Gets the current time. This will be the overridden time if
        /// SetOverride has been called; otherwise, it returns the system's
        /// DateTime.Now.
        /// </summary>
        public static DateTime Now
        {
            get
            {
                // The override is returned exactly as given, with its Kind unchanged, and it does
                // not advance. Without it, Now is local time.
                return _overrideNow ?? DateTime.Now;
            }
        }

        /// <summary>
        /// Sets a static override time. Subsequent calls to TimeProvider.Now
        /// will return this overridden time instead of the system time.
        /// </summary>
        /// <param name="nowOverride">The DateTime to serve as the current time.</param>
        public static void SetOverride(DateTime nowOverride)
        {
            _overrideNow = nowOverride;
            // Setting it again simply replaces the earlier value.
            Log.Info("TimeProvider override set to: {0}", nowOverride);
        }

        /// <summary>
        /// Gets a value indicating whether the current time is being overridden.
        /// </summary>
        public static bool HasOverride
        {
            get
            {
                return _overrideNow.HasValue;
            }
        }

        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
    }
}
