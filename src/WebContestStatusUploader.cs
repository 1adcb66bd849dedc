// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class WebContestStatusUploader
    {
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "", Q20 = "", Q60 = "";
        public static void MinuteTick() { }
    }
}
