/*
 * Builds a one-time text report when the window opens: the band table from OtherMultiplierLists,
 * then the number of logged contacts for each computer name in order of first appearance, with an
 * empty name shown as (none).
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Contacts, points and multipliers by band, and contacts by computer name.
    /// </summary>
    public class frmStatistics : Form
    {
        public TextBox txtStats;

        public frmStatistics()
        {
            Text = "Statistics";
            ClientSize = new Size(460, 360);
            string text = OtherMultiplierLists.BandTable() + "\r\nContacts by computer\r\n";
            foreach (var g in QSOList.QSOlist.GroupBy(q => q.fldComputerName))
            {
                text += (g.Key.Length > 0 ? g.Key : "(none)") + ": " + g.Count() + "\r\n";
            }
            txtStats = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10F), Text = text };
            Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(txtStats);
            // The text box is added first because docking lays out the last-added control first,
            // giving the button the bottom strip. Focus starts on Close, and Esc also closes.
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ActiveControl = btnClose;
        }
    }
}
