// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class RigInterface
    {
        public static bool PollingRig = false;
        public static string strFrequency = "";
        public static void ChangeFrequency(double mhz, bool updateBand, bool updateTelnet) { }
        public static string DetermineMode(double mhz, string mode, bool option) { return mode; }
        public static string PH_CWorDig(string mode) { return "DIG"; }
    }
}
