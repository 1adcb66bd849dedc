/*
 * Score-upload settings built by the shared Build helper, with the call defaulting to the user's
 * call and the interval to 5 minutes. A label shows the uploader status as it was when the window
 * opened. OK also resets MinutesSincePost.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmWebContestUploaderOther : Form
    {
        public CheckBox chkEnabled;
        public TextBox[] boxes;

        public frmWebContestUploaderOther()
        {
            chkEnabled = frmN3FJPTCP.Build(this, "Web Upload Contest Status", "WebUploadEnabled", "Post the score to the score site", out boxes,
                "WebUploadAddress|Score site address|", "WebUploadCall|Call|" + Variables.userCall, "WebUploadInterval|Interval (minutes)|5");
            Controls.Add(new Label { Text = WebContestStatusUploader.Status, Bounds = new Rectangle(12, 130, 230, 40) });
            ((Button)AcceptButton).Click += (s, e) => WebContestStatusUploader.MinutesSincePost = 0;
        }
    }
}
