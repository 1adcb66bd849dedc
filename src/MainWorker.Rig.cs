using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        // Entering the RST box in CW sends the call and the exchange.
        public static void SecondFieldEntry(Form form, TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            if (Variables.currentMode == "CW" && txtEntryCall.TextLength > 0)
            {
                CW.Send(CW.Message(2, txtEntryCall.Text), lblSmallDialogue);
            }
        }
    }
}
