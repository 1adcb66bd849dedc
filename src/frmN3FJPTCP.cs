/*
 * Settings window for the peer program's API, with a use flag plus address and port. It is built
 * by the shared Build helper, which frmWebContestUploaderOther also calls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmN3FJPTCP : Form
    {
        public CheckBox chkEnabled;
        public TextBox[] boxes;

        public frmN3FJPTCP()
        {
            // The trailing "|" leaves an empty third field, so both boxes default to empty text.
            chkEnabled = Build(this, "Application Program Interface (API)", "APIEnabled", "Use the peer logging program's API", out boxes, "APIAddress|Peer address|", "APIPort|Peer port|");
        }

        // Builds a settings window: an on/off box, a text box a row ("key|label|default"); OK saves.
        internal static CheckBox Build(Form form, string title, string checkKey, string checkText, out TextBox[] boxes, params string[] rows)
        {
            form.Text = title;
            // The height grows 30 px for each row; e.g. two rows give 140, with OK and Cancel at
            // 105.
            form.ClientSize = new Size(422, 80 + 30 * rows.Length);
            form.StartPosition = FormStartPosition.CenterParent;
            CheckBox check = new CheckBox { Text = checkText, Checked = MainWorker.GetSetting(checkKey, false), Bounds = new Rectangle(12, 10, 400, 22) };
            form.Controls.Add(check);
            // An out parameter can't be used inside the OK lambda, so this local copy keeps the
            // boxes for it.
            TextBox[] all = boxes = new TextBox[rows.Length];
            for (int n = 0; n < rows.Length; n++)
            {
                string[] row = rows[n].Split('|');
                form.Controls.Add(new Label { Text = row[1], Bounds = new Rectangle(12, 43 + 30 * n, 135, 20) });
                // Each box is named by its key, so the OK handler saves it back, trimmed, under
                // the key it was read from.
                form.Controls.Add(all[n] = new TextBox { Name = row[0], Text = MainWorker.GetSetting(row[0], row[2]), Bounds = new Rectangle(150, 40 + 30 * n, 260, 22) });
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(250, form.ClientSize.Height - 35, 75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(335, ok.Top, 75, 25) };
            form.Controls.AddRange(new Control[] { ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // Cancel saves nothing. OK stores the check and every box before a single SaveSettings
            // call, and both buttons close the window when it is shown as a dialog.
            ok.Click += (s, e) =>
            {
                MainWorker.SetSetting(checkKey, check.Checked);
                foreach (TextBox box in all)
                {
                    MainWorker.SetSetting(box.Name, box.Text.Trim());
                }
                MainWorker.SaveSettings();
            };
            return check;
        }
    }
}
