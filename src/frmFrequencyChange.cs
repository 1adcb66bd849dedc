/*
 * Small tool window that tunes the radio to a typed frequency and brings the program's band and
 * mode in line with it. It opens 420 px below the main form's top, so at its 100 px height it ends
 * 10 px above the CW window, which opens at 530. Pressing Enter in the box runs the change,
 * because Change is the accept button.
 */
using System.Drawing;
using System.Windows.Forms;
using FENVIDEX_RTTY_Logger;

namespace ZalleDor
{
    // Tunes the radio to a frequency in MHz and sets band, mode and frequency to match.
    public class frmFrequencyChange : Form
    {
        public TextBox txtFrequency = new TextBox { Bounds = new Rectangle(10, 12, 130, 20), Text = RigInterface.strFrequency };
        public Button btnChange = new Button { Bounds = new Rectangle(150, 10, 90, 24), Text = "Change" };
        public CheckBox chkShowOnStart = new CheckBox { Bounds = new Rectangle(10, 42, 230, 24), Text = "Show this window on start", Checked = Variables.ShowFrequencyChangeFormOnStart };

        public frmFrequencyChange(TextBox txtEntryCall)
        {
            Form1 form = (Form1)txtEntryCall.FindForm();
            Text = "Frequency Change";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(form.Left + 940, form.Top + 420, 260, 100);
            btnChange.Click += (s, e) => Change(form);
            chkShowOnStart.CheckedChanged += (s, e) =>
            {
                Variables.ShowFrequencyChangeFormOnStart = chkShowOnStart.Checked;
                MainWorker.SaveSettings();
            };
            Controls.AddRange(new Control[] { txtFrequency, btnChange, chkShowOnStart });
            AcceptButton = btnChange;
        }

        private void Change(Form1 form)
        {
            double mhz;
            // Text that is not a number, or a value of zero or less, only shows the hint and
            // leaves radio, band and mode as they were.
            if (!double.TryParse(txtFrequency.Text, out mhz) || mhz <= 0)
            {
                MessageBox.Show("Enter the frequency in MHz, e.g. 14.085.", Text);
                return;
            }
            RigInterface.ChangeFrequency(mhz, true, false);
            // Off the bands, band and mode stay.
            string band = BandSectionStateLookup.BandFromFrequency(mhz.ToString());
            if (band.Length > 0)
            {
                Variables.currentBand = band;
            }
            // The mode is set after the band and before RigTuned, which runs last with the new
            // frequency.
            Variables.currentMode = RigInterface.DetermineMode(mhz, Variables.currentMode, false);
            form.RigTuned(mhz);
        }
    }
}
