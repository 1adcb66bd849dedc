using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        // The shared Click handler of mnuBand160 to mnuBand10: the item's text is its band.
        private void mnuBand_Click(object sender, EventArgs e)
        {
            Variables.currentBand = ((ToolStripMenuItem)sender).Text;
            mnuBandChangeActions();
        }

        /// <summary>
        /// Shows Variables.currentBand everywhere it is shown, recolours for it and keeps it in
        /// the settings.
        /// </summary>
        private void mnuBandChangeActions()
        {
            string band = Variables.currentBand;
            FormFunctions.SetTextToControl(this, txtEntryBand, band, 0, true);
            FormFunctions.SetTextToControl(this, lblBand, band + " m", 0, true);
            foreach (ToolStripMenuItem item in new[] { mnuBand160, mnuBand80, mnuBand40, mnuBand20, mnuBand15, mnuBand10 })
            {
                if (item.Text == band) FormFunctions.SetMenuItemSafe(this, item, true);
            }
            ColorDXLabelHeadersForCurrentBand();
            CheckForNewLabelDisplay();
            CheckForNewLabelStateDisplay();
            CheckForNew2LabelDisplay();
            ColorSectionsWorkedOnLoad();
            MainWorker.ColorNeededSpotZones();
            if (MainWorker.ListCurrentBandOnly) MainWorker.ListCallsInMainList(this, listView1, -1);
            MainWorker.SaveSettings();
        }
    }
}
