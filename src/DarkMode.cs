/*
 * Applies and resets the light and dark themes. The reset methods store the theme flag and the two
 * entry-box colours in Variables and save the settings. ColorContestConfigurable then paints a
 * form from those values: entry boxes, list-like controls and other controls each follow their own
 * rule.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DarkMode
    {
        public static bool VerifyResetMessage(Label lblDialogue)
        {
            // The dialogue label is cleared before asking. The result is true only when the user
            // picks Yes.
            lblDialogue.Text = "";
            return MessageBox.Show("Reset your colors?", "Reset Colors", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static void ResetLightThemeColors()
        {
            SetTheme(false, Color.White, Color.LightYellow);
        }

        public static void ResetDarkThemeColors()
        {
            SetTheme(true, Color.FromArgb(64, 64, 64), Color.FromArgb(40, 60, 90));
        }

        private static void SetTheme(bool dark, Color box, Color activeBox)
        {
            Variables.DarkTheme = dark;
            Variables.TextBoxBackColor = box;
            Variables.ActiveTextBoxBackColor = activeBox;
            // Saved at once, so the reset theme survives a restart even if the form is never
            // repainted.
            MainWorker.SaveSettings();
        }

        // The zone labels' fore colours are left to the multiplier code, which runs after.
        public static void ColorContestConfigurable(Form form, ListView listView1, ListView lvDXSpot, bool adjustFonts)
        {
            bool dark = Variables.DarkTheme;
            // The old colours are captured before the form changes, so controls still wearing them
            // can be recognised in the loop below.
            int oldBack = form.BackColor.ToArgb(), oldFore = form.ForeColor.ToArgb();
            form.BackColor = dark ? Color.FromArgb(32, 32, 32) : SystemColors.Control;
            form.ForeColor = dark ? Color.Gainsboro : SystemColors.ControlText;
            // The two list views are added explicitly, because form.Controls holds only direct
            // children. A list view that is also a direct child is simply painted twice.
            foreach (Control c in form.Controls.Cast<Control>().Concat(new Control[] { listView1, lvDXSpot }))
            {
                if (c is TextBox && c.Name.StartsWith("txtEntry"))
                {
                    // Only the focused entry box gets the active colour. A later repaint is needed
                    // after focus moves for the colour to follow it.
                    c.BackColor = form.ActiveControl == c ? Variables.ActiveTextBoxBackColor : Variables.TextBoxBackColor;
                    c.ForeColor = dark ? Color.White : Color.Black;
                    if (adjustFonts)
                    {
                        // Each call builds a new bold font from the current one, so repeated calls
                        // leave it bold.
                        c.Font = new Font(c.Font, FontStyle.Bold);
                    }
                }
                else if (c is TextBoxBase || c is ListView || c is ListBox)
                {
                    // The dark branch uses a slightly lighter grey than the form's own back
                    // colour, so text areas stand out.
                    c.BackColor = dark ? Color.FromArgb(48, 48, 48) : SystemColors.Window;
                    c.ForeColor = dark ? Color.White : SystemColors.WindowText;
                }
                else if (!(c is MenuStrip))
                {
                    // What wore the old theme's colours takes the new.
                    if (c.BackColor.ToArgb() == oldBack)
                    {
                        // A control with its own custom colour keeps it, because only an exact
                        // match to the old form colour is replaced.
                        c.BackColor = form.BackColor;
                    }
                    if (c.ForeColor.ToArgb() == oldFore && !c.Name.StartsWith("lblSec"))
                    {
                        c.ForeColor = form.ForeColor;
                    }
                }
            }
            // Passing true also invalidates child controls, so every recoloured control redraws.
            form.Invalidate(true);
        }
    }
}
