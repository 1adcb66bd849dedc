using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Sets the score upload: on or off, the site's address, the call posted and the minutes
    /// between posts (keys WebUploadEnabled, WebUploadAddress, WebUploadCall, WebUploadInterval).
    /// </summary>
    public class frmWebContestUploaderOther : Form
    {
        public CheckBox chkEnabled;
        public TextBox txtAddress, txtCall, txtInterval;
        public Button btnOK;

        public frmWebContestUploaderOther()
        {
            chkEnabled = frmN3FJPTCP.AddCheck(this, "Web Upload Contest Status", "Post the score to the score site", MainWorker.GetSetting("WebUploadEnabled", false));
            txtAddress = frmN3FJPTCP.AddBox(this, "Score site address", MainWorker.GetSetting("WebUploadAddress", ""), 40);
            txtCall = frmN3FJPTCP.AddBox(this, "Call", MainWorker.GetSetting("WebUploadCall", Variables.userCall), 70);
            txtInterval = frmN3FJPTCP.AddBox(this, "Interval (minutes)", MainWorker.GetSetting("WebUploadInterval", 5).ToString(), 100);
            Controls.Add(new Label { Text = WebContestStatusUploader.Status, Bounds = new Rectangle(12, 132, 400, 34) });
            btnOK = frmN3FJPTCP.AddButtons(this, 170);
            btnOK.Click += (s, e) =>
            {
                MainWorker.SetSetting("WebUploadEnabled", chkEnabled.Checked);
                MainWorker.SetSetting("WebUploadAddress", txtAddress.Text.Trim());
                MainWorker.SetSetting("WebUploadCall", txtCall.Text.Trim().ToUpper());
                MainWorker.SetSetting("WebUploadInterval", txtInterval.Text.Trim());
                MainWorker.SaveSettings();
                WebContestStatusUploader.MinutesSincePost = 0;
            };
        }
    }
}
