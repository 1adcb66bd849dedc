// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENVIDEX_RTTY_Logger
{
    public static class GetAndSetSystemTime
    {
        public static DateTime GetCurrentSystemDateAndTimeFormatted() { return DateTime.UtcNow; }
    }
}
