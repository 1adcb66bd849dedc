// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static double DeductedPoints = 0;
        public static int CCounter = 0;
        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static bool NeedToList = false;
        public static bool ListingNow = false;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        public static double TotalScore = 0;
        public static double TotalContactPoints { get { return 0; } }
        public static void ListCallsInMainList(Form form, ListView listView, int index) { }
        public static void CopyLastContactToClipboard() { }
        public static string DetermineSerialNumberSent(bool next) { return ""; }
        public static bool PreLogCheck(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates) { return true; }
    }
}
