/*
 * Shows a list of the current band's spots, one row per call, and copies a clicked spot into the
 * main window's entry boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    // The current band's spots by frequency; a click fills the boxes.
    public class frmBandMap : Form
    {
        public frmBandMap(TextBox txtEntryCall, TextBox txtEntryFrequency, TextBox txtEntryDate, TextBox txtEntryTimeOn, TextBox txtEntryBand, TextBox txtEntryMode, TextBox txtEntryNameR, TextBox txtEntryComments, TextBox txtEntryState, TextBox txtEntryCountyR)
        {
            ClientSize = new Size(420, 500);
            Text = "Band Map";
            // The query is handed over as a function, so band and spots are read each time
            // SpotList runs it; GroupBy keeps the last spot of each call in Spots order, and the
            // rows then sort by MHz.
            ListView lvMap = MainWorker.telnetWorker.SpotList(this, () => MainWorker.telnetWorker.Spots.Where(s => s.Band == Variables.currentBand).GroupBy(s => s.Call).Select(g => g.Last()).OrderBy(s => s.MHz));
            lvMap.Click += (s, e) =>
            {
                TelnetWorker.Spot spot = (TelnetWorker.Spot)lvMap.SelectedItems[0].Tag;
                txtEntryCall.Text = spot.Call;
                // N5 gives five decimals, e.g. 14.085 becomes 14.08500. The mode comes from the
                // current mode, not the spot, and the name, comments, state and county boxes are
                // left unchanged.
                txtEntryFrequency.Text = spot.MHz.ToString("N5");
                txtEntryBand.Text = spot.Band;
                txtEntryMode.Text = Variables.currentMode;
                txtEntryDate.Text = DateTime.UtcNow.ToString("yyyy/MM/dd");
                txtEntryTimeOn.Text = DateTime.UtcNow.ToString("HH:mm");
            };
        }
    }
}
