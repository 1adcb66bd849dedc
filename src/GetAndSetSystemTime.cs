using System;

namespace FENVIDEX_RTTY_Logger
{
    public static class GetAndSetSystemTime
    {
        // The UTC clock, the one contact times are written in.
        public static DateTime GetCurrentSystemDateAndTimeFormatted()
        {
            return DateTime.UtcNow;
        }
    }
}
