using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        // After a spot has set band and mode.
        private void CompletedBandMapClicking()
        {
            ColorDXLabelHeadersForCurrentBand();
            CheckForNewLabelDisplay();
            CheckForNewLabelStateDisplay();
            CheckForNew2LabelDisplay();
            ColorSectionsWorkedOnLoad();
            MainWorker.ColorNeededSpotZones();
            if (MainWorker.ListCurrentBandOnly) MainWorker.ListCallsInMainList(this, listView1, -1);
            txtEntryCall.Focus();
        }

        private void StartDXSpots()
        {
            MainWorker.telnetWorker.lvDXSpot = lvDXSpot;
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = MainWorker.GetSetting("SpotOnEntry", false);
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = MainWorker.GetSetting("JumpToNextSpotOnEntry", false);
        }

        private void AfterContactLoggedDX(VariablesQSORecord qso)
        {
            if (MainWorker.GetSetting("SpotOnEntry", false)) MainWorker.SpotLast(lblDialogue);
            if (MainWorker.GetSetting("JumpToNextSpotOnEntry", false))
            {
                // The next spot up the band, else the lowest.
                double.TryParse(qso.fldFrequency, out double mhz);
                TelnetWorker.Spot next = MainWorker.telnetWorker.Spots.Where(s => s.Band == Variables.currentBand && s.Call != qso.fldCall).OrderBy(s => s.MHz <= mhz ? s.MHz + 1000 : s.MHz).FirstOrDefault();
                if (next != null) SelectSpot(next);
            }
        }

        // Loads a spot as a click on its lvDXSpot row does.
        internal void SelectSpot(TelnetWorker.Spot spot)
        {
            foreach (ListViewItem item in lvDXSpot.Items) item.Selected = item.Tag == spot;
            lvDXSpot_Click(lvDXSpot, EventArgs.Empty);
        }

        private void ShowSeparateDXForm() => new frmDXSpots(this) { Owner = this }.Show();

        private void DisplaySpotOnMouseHover(string zone)
        {
            TelnetWorker.Spot s = MainWorker.LastSpotInZone(zone);
            if (s != null) lblPossibleDuplicates.Text += "\r\nSpot: " + s.Call + " " + s.MHz.ToString("N5") + " " + s.Comment;
        }

        private void TuneToLastSpotAfterLblSectionClick(string zone)
        {
            TelnetWorker.Spot s = MainWorker.LastSpotInZone(zone);
            if (s == null) return;
            if (RigInterface.PollingRig) RigInterface.ChangeFrequency(s.MHz, true, false);
            txtEntryCall.Text = s.Call;
        }
    }
}
