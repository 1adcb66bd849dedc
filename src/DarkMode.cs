// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DarkMode
    {
        public static bool VerifyResetMessage(Label lblDialogue) { return false; }
        public static void ResetLightThemeColors() { }
        public static void ResetDarkThemeColors() { }
        public static void ColorContestConfigurable(Form form, ListView listView1, ListView lvDXSpot, bool adjustFonts) { }
    }
}
