using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Sets whether the API peer is used, and its address and port (keys APIEnabled, APIAddress,
    /// APIPort).
    /// </summary>
    public class frmN3FJPTCP : Form
    {
        public CheckBox chkEnabled;
        public TextBox txtAddress, txtPort;
        public Button btnOK;

        public frmN3FJPTCP()
        {
            chkEnabled = AddCheck(this, "Application Program Interface (API)", "Send contacts to the peer logging program and ask it about entities", MainWorker.GetSetting("APIEnabled", false));
            txtAddress = AddBox(this, "Peer address", MainWorker.GetSetting("APIAddress", ""), 40);
            txtPort = AddBox(this, "Peer port", MainWorker.GetSetting("APIPort", ""), 70);
            btnOK = AddButtons(this, 110);
            btnOK.Click += (s, e) =>
            {
                MainWorker.SetSetting("APIEnabled", chkEnabled.Checked);
                MainWorker.SetSetting("APIAddress", txtAddress.Text.Trim());
                MainWorker.SetSetting("APIPort", txtPort.Text.Trim());
                MainWorker.SaveSettings();
            };
        }

        // The rows of a small settings window; the web uploader's window uses them too.
        internal static CheckBox AddCheck(Form form, string title, string text, bool value)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = form.MinimizeBox = false;
            CheckBox check = new CheckBox { Text = text, Checked = value, Bounds = new Rectangle(12, 10, 400, 22) };
            form.Controls.Add(check);
            return check;
        }

        internal static TextBox AddBox(Form form, string label, string text, int y)
        {
            TextBox box = new TextBox { Text = text, Bounds = new Rectangle(150, y, 260, 22) };
            form.Controls.Add(new Label { Text = label, Bounds = new Rectangle(12, y + 3, 135, 20) });
            form.Controls.Add(box);
            return box;
        }

        internal static Button AddButtons(Form form, int y)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(250, y, 75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(335, y, 75, 25) };
            form.Controls.AddRange(new Control[] { ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.ClientSize = new Size(422, y + 37);
            return ok;
        }
    }
}
