/*
 * Shows the Super Check Partial matches for the call box and refreshes them on every change to its
 * text while the window is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSCP : Form
    {
        public ListBox lstMatches = new ListBox { Dock = DockStyle.Fill };
        private TextBox call;

        public frmSCP(TextBox txtEntryCall)
        {
            call = txtEntryCall;
            Text = "Super Check Partial";
            StartPosition = FormStartPosition.Manual;
            // Puts the default 300 by 300 window in the working area's lower-right corner; e.g.
            // 1920 by 1040 gives (1620, 740).
            Location = (Point)(Screen.PrimaryScreen.WorkingArea.Size - Size);
            Controls.Add(lstMatches);
            call.TextChanged += Follow;
            // Unhooking matters because the call box outlives this window; the flag set below is
            // cleared here as well.
            FormClosed += (s, e) => { call.TextChanged -= Follow; SuperCheckPartial.currentlyShowingForm = false; };
            SuperCheckPartial.currentlyShowingForm = true;
            Follow(null, null);
        }

        private void Follow(object sender, EventArgs e)
        {
            lstMatches.DataSource = SuperCheckPartial.Matches(call.Text);
        }
    }
}
