using System;
using System.Drawing;
using System.Windows.Forms;
using FENVIDEX_RTTY_Logger;

namespace ZalleDor
{
    /// <summary>
    /// Tunes the radio to a typed frequency (MHz) and sets band, mode and frequency to match.
    /// </summary>
    public class frmFrequencyChange : Form
    {
        public TextBox txtFrequency = new TextBox();
        public Button btnChange = new Button();
        public CheckBox chkShowOnStart = new CheckBox();
        private TextBox txtEntryCall;

        public frmFrequencyChange(TextBox txtEntryCall)
        {
            this.txtEntryCall = txtEntryCall;
            Text = "Frequency Change";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(250, 75);
            Form owner = txtEntryCall.FindForm();
            StartPosition = FormStartPosition.Manual;
            Location = new Point(owner.Left + 940, owner.Top + 420);
            txtFrequency.Bounds = new Rectangle(10, 12, 130, 20);
            txtFrequency.Text = RigInterface.strFrequency;
            btnChange.Bounds = new Rectangle(150, 10, 90, 24);
            btnChange.Text = "Change";
            btnChange.Click += btnChange_Click;
            chkShowOnStart.Bounds = new Rectangle(10, 42, 230, 24);
            chkShowOnStart.Text = "Show this window on start";
            chkShowOnStart.Checked = Variables.ShowFrequencyChangeFormOnStart;
            chkShowOnStart.CheckedChanged += (s, e) =>
            {
                Variables.ShowFrequencyChangeFormOnStart = chkShowOnStart.Checked;
                MainWorker.SaveSettings();
            };
            Controls.AddRange(new Control[] { txtFrequency, btnChange, chkShowOnStart });
            AcceptButton = btnChange;
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            double mhz;
            if (!double.TryParse(txtFrequency.Text, out mhz) || mhz <= 0)
            {
                MessageBox.Show("\"" + txtFrequency.Text + "\" is not a frequency. Please enter it in MHz, for example 14.085.", "Frequency Change");
                return;
            }
            RigInterface.ChangeFrequency(mhz, true, false);
            Form form = txtEntryCall.FindForm();
            // A frequency outside the bands keeps the band and mode.
            string band = BandSectionStateLookup.BandFromFrequency(mhz.ToString());
            bool bandChanged = band.Length > 0 && band != Variables.currentBand;
            if (bandChanged)
            {
                Variables.currentBand = band;
            }
            Variables.currentMode = RigInterface.DetermineMode(mhz, Variables.currentMode, false);
            ((Form1)form).RigTuned(bandChanged);
            form.Controls.Find("txtEntryBand", true)[0].Text = Variables.currentBand;
            form.Controls.Find("txtEntryMode", true)[0].Text = Variables.currentMode;
            form.Controls.Find("txtEntryFrequency", true)[0].Text = mhz.ToString("N5");
        }
    }
}
