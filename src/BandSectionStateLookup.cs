// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENVIDEX_RTTY_Logger
{
    public static class BandSectionStateLookup
    {
        public static string CanadianSectionFromCall(string prefix, int option) { return ""; }
        public static byte CheckIfStateOrProvince(string state, bool statesOnly) { return 1; }
        public static string BandFromFrequency(string frequency) { return ""; }
    }
}
