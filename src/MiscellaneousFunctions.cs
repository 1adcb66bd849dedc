// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class MiscellaneousFunctions
    {
        public static void StateAndSectionLatLong(string state, string country, Label lblFormBearing, Label lblFormMiles) { }
        public static void DisplayHelpAbout() { }
        public static string ConvertBearingToLetters(double bearing) { return ""; }
    }
}
