using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Sends the CW messages: F1 CQ, F2 the exchange to the call in the call box, F3 thanks; and
    /// repeats CQ while its repeat box is checked.
    /// </summary>
    public class frmCWMini : Form
    {
        public CheckBox chkKeying = new CheckBox { Text = "Keying on" };
        public CheckBox chkRepeat = new CheckBox { Text = "Repeat CQ, s:" };
        public TextBox txtDelay = new TextBox();
        public CheckBox chkShowOnStart = new CheckBox { Text = "Show on start" };
        private TextBox txtEntryCall;
        private Label lblSmallDialogue;

        public frmCWMini(TextBox txtEntryCall, Label lblSmallDialogue)
        {
            this.txtEntryCall = txtEntryCall;
            this.lblSmallDialogue = lblSmallDialogue;
            Text = "CW";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(270, 100);
            Form owner = txtEntryCall.FindForm();
            StartPosition = FormStartPosition.Manual;
            Location = new Point(owner.Left + 940, owner.Top + 530);
            KeyPreview = true;
            string[] captions = { "F1 CQ", "F2 Exch", "F3 TU" };
            for (int n = 1; n <= 3; n++)
            {
                int message = n;
                Button button = new Button { Text = captions[n - 1], Bounds = new Rectangle(10 + (n - 1) * 85, 8, 80, 26) };
                button.Click += (s, e) => SendMessage(message);
                Controls.Add(button);
            }
            chkKeying.Bounds = new Rectangle(10, 40, 120, 24);
            chkKeying.Checked = CW.KeyingOption != 0;
            chkKeying.CheckedChanged += (s, e) => CW.KeyingOption = chkKeying.Checked ? 3 : 0;
            chkShowOnStart.Bounds = new Rectangle(140, 40, 120, 24);
            chkShowOnStart.Checked = CW.ShowMiniOnStartup;
            chkShowOnStart.CheckedChanged += (s, e) =>
            {
                CW.ShowMiniOnStartup = chkShowOnStart.Checked;
                MainWorker.SaveSettings();
            };
            chkRepeat.Bounds = new Rectangle(10, 70, 120, 24);
            chkRepeat.CheckedChanged += chkRepeat_CheckedChanged;
            txtDelay.Bounds = new Rectangle(140, 72, 50, 20);
            txtDelay.Text = CW.RepeatDelay.ToString(CultureInfo.InvariantCulture);
            Controls.AddRange(new Control[] { chkKeying, chkShowOnStart, chkRepeat, txtDelay });
            KeyDown += (s, e) =>
            {
                if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F3)
                {
                    SendMessage(e.KeyCode - Keys.F1 + 1);
                    e.Handled = true;
                }
            };
            FormClosed += (s, e) => CW.RepeatOn = false;
        }

        private void SendMessage(int message)
        {
            CW.Send(CW.Message(message, txtEntryCall.Text), lblSmallDialogue);
        }

        private void chkRepeat_CheckedChanged(object sender, EventArgs e)
        {
            CW.RepeatOn = chkRepeat.Checked;
            double delay;
            if (double.TryParse(txtDelay.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out delay) && delay >= 0.1)
            {
                CW.RepeatDelay = delay;
            }
            if (CW.RepeatOn)
            {
                ((Form1)txtEntryCall.FindForm()).StartCQRepeat();
            }
        }
    }
}
