// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static TelnetWorker telnetWorker = new TelnetWorker();
        public static void SpotLast(Label lblDialogue) { }
        public static void ToggleSpotStationsOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) { }
        public static void ToggleJumpToNextDXSpotOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) { }
    }
}
