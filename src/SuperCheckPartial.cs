// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class SuperCheckPartial
    {
        public static bool currentlyShowingForm = false;
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;
        public static void LoadSettings() { }
        public static void OpenSCPFile() { }
    }
}
