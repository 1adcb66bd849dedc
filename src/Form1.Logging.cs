using System;
using System.Net;
using System.Windows.Forms;
using FENVIDEX_RTTY_Logger;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Enter logs, Esc clears and Space moves to the next field (except in the comments box).
        /// A key acted on is cleared, so the box's own handler lets it pass.
        /// </summary>
        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            if (key == '\r')
            {
                LogTheContact();
            }
            else if (key == (char)27)
            {
                EscReset();
            }
            else if (key == ' ' && sender != txtEntryComments)
            {
                SelectNextControl((Control)sender, true, true, false, true);
            }
            else
            {
                return;
            }
            e.KeyChar = '\0';
            e.Handled = true;
        }

        private void txtEntryCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);
        }

        private void btnLogContact_Click(object sender, EventArgs e)
        {
            LogTheContact();
        }

        // Both radio buttons fire; only the one turned on relists.
        private void radioButtonList_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
        }

        private void LogTheContact()
        {
            if (!PreLogCheck())
            {
                return;
            }
            if (!PostContestMode)
            {
                DateTime now = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted();
                txtEntryDate.Text = now.ToString("yyyy/MM/dd");
                txtEntryTimeOn.Text = now.ToString("HH:mm");
            }
            CalculatePoints();

            // Band and mode boxes are filled on leaving the call box; the current ones stand in
            // when the call was never left.
            VariablesQSORecord qso = new VariablesQSORecord
            {
                fldCall = txtEntryCall.Text,
                fldNameR = txtEntryNameR.Text,
                fldSPCNum = txtEntrySpcNum.Text,
                fldState = txtEntryState.Text,
                fldCountryWorked = txtEntryCountryWorked.Text,
                fldPrefix = txtEntryPrefix.Text,
                fldContinent = txtEntryContinent.Text,
                fldCQZone = txtEntryCQZone.Text,
                fldITUZone = txtEntryITUz.Text,
                fldBand = txtEntryBand.TextLength > 0 ? txtEntryBand.Text : Variables.currentBand,
                fldMode = txtEntryMode.TextLength > 0 ? txtEntryMode.Text : Variables.currentMode,
                fldFrequency = txtEntryFrequency.Text,
                fldRSTS = txtEntryRSTS.Text,
                fldRSTR = txtEntryRSTR.Text,
                fldPoints = txtEntryPoints.Text,
                fldComments = txtEntryComments.Text,
                fldCountyR = txtEntryCountyR.Text,
                fldDateStr = txtEntryDate.Text,
                fldTimeOnStr = txtEntryTimeOn.Text,
                fldComputerName = Dns.GetHostName()
            };

            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                SendContactToServer(qso);       //the server logs it and sends the log back
            }
            else
            {
                QSOList.AddContact(qso);
                UpdateMultiplierListsSingle(qso);
                ColorSectionsWorkedSingle(qso.fldCQZone);
                UpdateScoreLabels();
                TellTCPClientsAboutFileChange();
                AfterContactLoggedDX(qso);
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
            ClearLocalAllEntryTextBoxes();
        }

        // Clears and brings back the recent contacts in place of a find or previous-contacts list.
        private void EscReset()
        {
            ClearLocalAllEntryTextBoxes();
            MainWorker.ListCallsInMainList(this, listView1, -1);
        }

        private void ClearLocalAllEntryTextBoxes()
        {
            foreach (Control control in Controls)
            {
                if (control is TextBox && control.Name.StartsWith("txtEntry") && control != txtEntryBand && control != txtEntryMode && control != txtEntryFrequency)
                {
                    control.Text = "";
                }
            }
            lblDialogue.Text = "";
            lblPossibleDuplicates.Text = "";
            lblNew.Visible = false;
            lblNewST.Visible = false;
            lblNew2.Visible = false;
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Counts the earlier contacts with this call on the current band, the contest's dupe rule.
        /// </summary>
        private int DupeCheckForm1TabFromCall()
        {
            string call = txtEntryCall.Text.ToUpper();
            int count = QSOList.QSOlist.FindAll(q => q.fldCall == call && q.fldBand == Variables.currentBand).Count;
            lblPossibleDuplicates.Text = "";
            if (count > 0)
            {
                lblDialogue.Text = "Dupe! " + call + " is already in the log on " + Variables.currentBand + " m.";
                lblPossibleDuplicates.Text = "Dupe: " + call + " (" + count + ")";
            }
            return count;
        }
    }
}
