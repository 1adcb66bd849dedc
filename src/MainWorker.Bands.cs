// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static string SectionContactTotals(string zone) { return ""; }
    }
}
