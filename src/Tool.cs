using System;

namespace CrossApp
{
    public static class Tool
    {
        /// <summary>
        /// Unix time in seconds, with the milliseconds as the fraction.
        /// </summary>
        public static double GetTimeNow()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
        }

        public static bool isNull(string s)
        {
            return string.IsNullOrEmpty(s);
        }
    }
}
