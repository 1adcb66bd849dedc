using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        // The CW mini window's repeat box: CQ now, then tmrWinkeyStatus waits for the keyer to go
        // idle and starts LooptimerDelay.
        internal void StartCQRepeat()
        {
            CW.Send(CW.Message(1, ""), lblSmallDialogue);
            tmrWinkeyStatus.Enabled = true;
        }

        // The frequency window tuned the radio: the band change when the band changed, and the mode.
        internal void RigTuned(bool bandChanged)
        {
            if (bandChanged)
            {
                mnuBandChangeActions();
            }
            FormFunctions.SetTextToControl(this, lblMode, Variables.currentMode, 0, true);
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
