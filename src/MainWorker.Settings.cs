// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static int ContestSecondsElapsed = 0;
        public static void UpdateClocks(Label lblTimeRegular, Label lblAMPM, Label lblTimeUTC, Label lblDate) { }
        public static void UpdateOpTimeClockToRobotQuestion() { }
        public static void DisplayShortcutListForm(Form form) { }
    }
}
