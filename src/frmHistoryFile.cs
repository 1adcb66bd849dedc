/*
 * Settings window for a file path and a use-it flag, saved under a key and under that key plus
 * "Enabled". Subclasses choose the title and the key through the protected constructor.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    // A file and whether to use it; frmSuperCPSettings shows the separate-window box.
    public class frmHistoryFile : Form
    {
        public CheckBox chkEnabled = new CheckBox { Text = "Use this file", AutoSize = true };
        public TextBox txtFile = new TextBox { Width = 260 };
        public CheckBox chkSeparate = new CheckBox { Text = "Matches in a separate window", AutoSize = true, Visible = false };
        public Button btnOK = new Button { Text = "OK" };

        public frmHistoryFile() : this("History file: call,name,state,...", "HistoryFile") { }

        protected frmHistoryFile(string title, string key)
        {
            Text = title;
            chkEnabled.Checked = MainWorker.GetSetting(key + "Enabled", false);
            txtFile.Text = MainWorker.GetSetting(key, "");
            // Every instance reads and saves SCPSeparateForm, whether the box is shown or hidden;
            // with the box hidden, OK writes back the value read here.
            chkSeparate.Checked = MainWorker.GetSetting("SCPSeparateForm", false);
            btnOK.Click += (s, e) =>
            {
                MainWorker.SetSetting(key + "Enabled", chkEnabled.Checked);
                MainWorker.SetSetting(key, txtFile.Text);
                MainWorker.SetSetting("SCPSeparateForm", chkSeparate.Checked);
                MainWorker.SaveSettings();
                // OK saves and then closes; closing the window any other way saves nothing.
                Close();
            };
            Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Controls = { chkEnabled, txtFile, chkSeparate, btnOK } });
            AcceptButton = btnOK;
        }
    }
}
