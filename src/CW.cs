// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class CW
    {
        public static bool RepeatOn = false;
        public static double RepeatDelay = 2;
        public static int KeyingOption = 0;
        public static bool keyboardSending = false;
        public static bool ShowMiniOnStartup = false;
    }
}
