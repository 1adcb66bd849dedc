// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static void SecondFieldEntry(Form form, TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue) { }
    }
}
