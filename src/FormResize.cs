/*
 * Scales a form's controls in proportion to how its client area changed during a resize.
 * UserManualResizeBegin records the form and its size. UserManualResizeEnd multiplies positions,
 * sizes, fonts and list column widths by the width and height ratios, then stores the new size as
 * the next base. Only one form's size is held at a time, so switching forms restarts from that
 * form's current size. The double-click and maximize-button helpers wrap the same begin and end
 * pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    // Controls scale by the change in the form's client area.
    public static class FormResize
    {
        // The client size the form's controls were last laid out for.
        private static Form sizedForm;
        private static Size lastSize;

        public static void UserManualResizeBegin(Form form)
        {
            sizedForm = form;
            lastSize = form.ClientSize;
        }

        public static void UserManualResizeEnd(Form form, bool scaleLocations, bool scaleSizes, bool scaleFonts, bool scaleColumns)
        {
            // A form seen first here is laid out for its size now: the layout it shows is the
            // designer's, already scaled to the screen's font.
            if (sizedForm != form)
            {
                UserManualResizeBegin(form);
            }
            Size size = form.ClientSize;
            // Nothing scales while the form is minimised, has zero width, has no recorded size or
            // has not changed size. lastSize is kept, so restoring the form scales from its size
            // before minimising.
            if (form.WindowState == FormWindowState.Minimized || size.Width == 0 || lastSize.Width <= 0 || size == lastSize)
            {
                return;
            }
            // Going from 800x600 to 1000x600 gives x = 1.25 and y = 1.0.
            float x = (float)size.Width / lastSize.Width, y = (float)size.Height / lastSize.Height;
            // Stored now, so the next resize scales from this size and not from the designer
            // layout.
            lastSize = size;
            foreach (Control c in form.Controls)
            {
                if (c.Dock == DockStyle.None)
                {
                    // Docked controls skip this step because docking places them. Rounding happens
                    // on every resize, so repeated resizes can drift by a pixel.
                    c.Bounds = Rectangle.Round(new RectangleF(scaleLocations ? c.Left * x : c.Left, scaleLocations ? c.Top * y : c.Top, scaleSizes ? c.Width * x : c.Width, scaleSizes ? c.Height * y : c.Height));
                }
                if (scaleFonts)
                {
                    // The smaller ratio is used so text fits both ways. With 1.25 and 1.0, a
                    // 10-point font stays 10 points.
                    c.Font = new Font(c.Font.FontFamily, c.Font.Size * Math.Min(x, y), c.Font.Style);
                }
                if (scaleColumns && c is ListView)
                {
                    foreach (ColumnHeader column in ((ListView)c).Columns)
                    {
                        // Columns scale by the width ratio only, and the result is truncated to
                        // whole pixels.
                        column.Width = (int)(column.Width * x);
                    }
                }
            }
        }

        // While the left button is down a border is dragged and UserManualResizeEnd follows.
        public static void FormMaximizeButtonEvent(Form form, MouseButtons buttons, bool scaleBounds, bool scaleFonts, bool scaleColumns)
        {
            // A left button that is still down means a border drag is under way, so scaling waits.
            if (buttons != MouseButtons.Left)
            {
                UserManualResizeEnd(form, scaleBounds, scaleBounds, scaleFonts, scaleColumns);
            }
        }

        public static void FormDoubleClickEvent(Form form, bool scaleFonts)
        {
            UserManualResizeBegin(form);
            // Begin runs first, so the ratio compares the sizes before and after the toggle.
            // Column scaling follows scaleFonts here.
            form.WindowState = form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            UserManualResizeEnd(form, true, true, scaleFonts, scaleFonts);
        }

        public static void PositionControlOnControlVerticalOffset(Control control, Control reference, int offset, bool centreOnHeight)
        {
            // With reference Top 100 and Height 30, control Height 20, offset 5 and centring on,
            // Top becomes 100 + 5 + 5 = 110.
            control.Top = reference.Top + offset + (centreOnHeight ? (reference.Height - control.Height) / 2 : 0);
        }

        public static void ScaleDownFontToContrlSize(MenuStrip menuStrip)
        {
            // The font shrinks in half-point steps until the preferred width fits or the size
            // reaches 6. From 9 points it can step down to 6.
            while (menuStrip.Font.Size > 6 && menuStrip.GetPreferredSize(Size.Empty).Width > menuStrip.Width)
            {
                menuStrip.Font = new Font(menuStrip.Font.FontFamily, menuStrip.Font.Size - 0.5F, menuStrip.Font.Style);
            }
        }
    }
}
