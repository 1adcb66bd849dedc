// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class Winkey
    {
        public static int WKStatus = 0;
    }
}
