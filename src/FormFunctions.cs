using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Control access that is safe from any thread: a call from another thread is invoked on the
    /// form's UI thread.
    /// </summary>
    public static class FormFunctions
    {
        public static void OnUIThread(Form form, Action action)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Sets the text of a control. colorOption 1 paints the text red and 2 green; 0 keeps the
        /// color. refresh redraws the control at once.
        /// </summary>
        public static void SetTextToControl(Form form, Control control, string text, int colorOption, bool refresh)
        {
            OnUIThread(form, () =>
            {
                control.Text = text;
                if (colorOption == 1) control.ForeColor = Color.Red;
                if (colorOption == 2) control.ForeColor = Color.Green;
                if (refresh) control.Refresh();
            });
        }

        public static void SetControlVisibility(Form form, Control control, bool visible)
        {
            OnUIThread(form, () => control.Visible = visible);
        }

        public static int ReadControlTextLength(Form form, Control control)
        {
            int length = 0;
            OnUIThread(form, () => length = control.Text.Length);
            return length;
        }

        public static void SetNewControlColor(Form form, Control control, Color foreColor, Color backColor)
        {
            OnUIThread(form, () =>
            {
                control.ForeColor = foreColor;
                control.BackColor = backColor;
            });
        }

        /// <summary>
        /// Checks or unchecks a menu item. Checking a band item unchecks the other items of its
        /// menu, so only one band is checked.
        /// </summary>
        public static void SetMenuItemSafe(Form form, ToolStripMenuItem item, bool isChecked)
        {
            OnUIThread(form, () =>
            {
                if (isChecked && item.Owner != null)
                {
                    foreach (ToolStripItem other in item.Owner.Items)
                    {
                        if (other is ToolStripMenuItem && other != item && other.Name.StartsWith("mnuBand"))
                        {
                            ((ToolStripMenuItem)other).Checked = false;
                        }
                    }
                }
                item.Checked = isChecked;
            });
        }
    }
}
