// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class FormResize
    {
        public static void UserManualResizeBegin(Form form) { }
        public static void UserManualResizeEnd(Form form, bool a, bool b, bool c, bool d) { }
        public static void FormMaximizeButtonEvent(Form form, MouseButtons buttons, bool a, bool b, bool c) { }
        public static void FormDoubleClickEvent(Form form, bool a) { }
        public static void PositionControlOnControlVerticalOffset(Control control, Control reference, int offset, bool a) { }
        public static void ScaleDownFontToContrlSize(MenuStrip menuStrip) { }
    }
}
