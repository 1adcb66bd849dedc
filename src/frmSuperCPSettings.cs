/*
 * History-file window on the SCPFile key with the separate-window box visible; closing it, saved
 * or not, reloads Super Check Partial.
 */
namespace ZalleDor
{
    public class frmSuperCPSettings : frmHistoryFile
    {
        public frmSuperCPSettings() : base("Super Check Partial: calls one a line", "SCPFile")
        {
            chkSeparate.Visible = true;
            FormClosed += (s, e) => { SuperCheckPartial.LoadSettings(); SuperCheckPartial.OpenSCPFile(); };
        }
    }
}
