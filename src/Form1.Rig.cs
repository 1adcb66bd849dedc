using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        // CQ; tmrWinkeyStatus waits for the keyer to go idle, then starts LooptimerDelay.
        internal void StartCQRepeat()
        {
            CW.Send(CW.Message(1, ""), lblSmallDialogue);
            tmrWinkeyStatus.Enabled = true;
        }

        // The frequency window tuned the radio: show band, mode and frequency.
        internal void RigTuned(double mhz)
        {
            mnuBandChangeActions();
            txtEntryBand.Text = Variables.currentBand;
            lblMode.Text = txtEntryMode.Text = Variables.currentMode;
            txtEntryFrequency.Text = mhz.ToString("N5");
        }

        private void LooptimerDelay_Tick(object sender, EventArgs e)
        {
            LooptimerDelay.Enabled = false;
            if (CW.RepeatOn)
            {
                StartCQRepeat();
            }
        }
    }
}
