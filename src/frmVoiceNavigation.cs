/*
 * Dialog that sets voice navigation to off, the call box only, or every entry box; the index of
 * the chosen button is the value stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmVoiceNavigation : Form
    {
        public RadioButton[] optMode = new RadioButton[3];
        public Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(275, 135, 75, 25) };

        public frmVoiceNavigation()
        {
            Text = "Voice Navigation";
            ClientSize = new Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] captions = { "Off", "Call box only (Call.wav)", "Every entry box (<field>.wav)" };
            for (int n = 0; n < optMode.Length; n++)
            {
                // Button n is checked when the stored value equals n, so a value outside 0 to 2
                // leaves no button checked.
                optMode[n] = new RadioButton { Text = captions[n], Bounds = new Rectangle(10, 10 + n * 25, 340, 22), Checked = Variables.VoiceNavigationEnabled == n };
                Controls.Add(optMode[n]);
            }
            Controls.Add(new Label { Text = "Sound files: " + MainWorker.userPathShared, Bounds = new Rectangle(10, 90, 340, 40) });
            btnOK.Click += (s, e) =>
            {
                // Picking the third option stores 2; with no button checked FindIndex gives -1,
                // which is saved as it is.
                Variables.VoiceNavigationEnabled = Array.FindIndex(optMode, o => o.Checked);
                MainWorker.SaveSettings();
                DialogResult = DialogResult.OK;
            };
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }
    }
}
