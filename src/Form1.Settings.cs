using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void UpdateTitleBar()
        {
            this.Text = "CQ WW DX RTTY Contest Log" + (Variables.userCall.Length > 0 ? " - " + Variables.userCall : "") + (Variables.userPasswordStatus != "7.8" ? " - Unregistered" : "");
        }

        private void CloseForm1Routine()
        {
            MainWorker.SaveSettings();
            QSOList.SaveLog();
            if (NeedToSaveColumnOrder)
            {
                SaveColumnOrder();
            }
            if (NeedToSaveColumnWidth)
            {
                SaveColumnWidth();
            }
        }

        private void ShowSetupForm()
        {
            if (new frmSetup().ShowDialog(this) == DialogResult.OK)
            {
                PopulateExchangeLabels();
                UpdateTitleBar();
            }
        }
    }
}
