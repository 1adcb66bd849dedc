/*
 * Builds a small CW window that sends the numbered message, made from the call box text, from
 * either a button or a key. It reaches the main Form1 through the call box, so that box must sit
 * on a Form1, and it opens at a fixed offset from that form. Ticking Repeat stores the delay,
 * turns repeat on and asks the main form to start it. Unticking the box or closing the window
 * turns repeat off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    // F1 CQ, F2 the exchange to the call box's call, F3 thanks; CQ repeats while Repeat is checked.
    public class frmCWMini : Form
    {
        public CheckBox chkKeying = new CheckBox { Bounds = new Rectangle(10, 40, 120, 24), Text = "Keying on", Checked = CW.KeyingOption != 0 };
        public CheckBox chkShowOnStart = new CheckBox { Bounds = new Rectangle(140, 40, 120, 24), Text = "Show on start", Checked = CW.ShowMiniOnStartup };
        public CheckBox chkRepeat = new CheckBox { Bounds = new Rectangle(10, 70, 120, 24), Text = "Repeat CQ, s:" };
        public NumericUpDown nudDelay = new NumericUpDown { Bounds = new Rectangle(140, 72, 60, 20), DecimalPlaces = 1, Minimum = 0.1M, Value = (decimal)CW.RepeatDelay };

        public frmCWMini(TextBox txtEntryCall, Label lblSmallDialogue)
        {
            Form1 form = (Form1)txtEntryCall.FindForm();
            Text = "CW";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(form.Left + 940, form.Top + 530, 280, 125);
            KeyPreview = true;
            Action<int> send = n => CW.Send(CW.Message(n, txtEntryCall.Text), lblSmallDialogue);
            for (int n = 1; n <= 3; n++)
            {
                // This copy is needed because all closures over the for variable share one
                // variable, so without it all three buttons would send message 4.
                int message = n;
                // With n from 1 to 3, the buttons sit at x = 10, 95 and 180.
                Button button = new Button { Text = new[] { "F1 CQ", "F2 Exch", "F3 TU" }[n - 1], Bounds = new Rectangle(n * 85 - 75, 8, 80, 26) };
                button.Click += (s, e) => send(message);
                Controls.Add(button);
            }
            KeyDown += (s, e) =>
            {
                if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F3)
                {
                    // KeyPreview lets the form see these keys before the focused control does; F2
                    // gives 2 here.
                    send(e.KeyCode - Keys.F1 + 1);
                }
            };
            // Any nonzero keying option shows as ticked, and ticking always stores 3.
            chkKeying.CheckedChanged += (s, e) => CW.KeyingOption = chkKeying.Checked ? 3 : 0;
            chkShowOnStart.CheckedChanged += (s, e) =>
            {
                CW.ShowMiniOnStartup = chkShowOnStart.Checked;
                MainWorker.SaveSettings();
            };
            chkRepeat.CheckedChanged += (s, e) =>
            {
                // The delay is read only when Repeat is toggled, so a later change to the delay
                // counts only after the box is ticked again.
                CW.RepeatDelay = (double)nudDelay.Value;
                CW.RepeatOn = chkRepeat.Checked;
                if (CW.RepeatOn)
                {
                    form.StartCQRepeat();
                }
            };
            FormClosed += (s, e) => CW.RepeatOn = false;
            Controls.AddRange(new Control[] { chkKeying, chkShowOnStart, chkRepeat, nudDelay });
        }
    }
}
