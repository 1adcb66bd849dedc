// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static void CallTab(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue) { }
        public static void LabelBearingLongPath(Label lblFormBearing) { }
    }
}
