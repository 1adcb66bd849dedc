using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        // Without the SCP window, its matches show here unless a dupe does.
        public static void CallTab(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            string text = lblPossibleDuplicates.Text;
            if (SuperCheckPartial.SCPEnabled && !SuperCheckPartial.showResultsOnSeperateForm && (text == "" || text.StartsWith("SCP:")))
            {
                lblPossibleDuplicates.Text = "SCP: " + string.Join(" ", SuperCheckPartial.Matches(txtEntryCall.Text));
            }
        }

        public static void LabelBearingLongPath(Label lblFormBearing) => MiscellaneousFunctions.ToggleLongPath(lblFormBearing);
    }
}
