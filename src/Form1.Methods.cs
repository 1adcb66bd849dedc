/*
 * Handlers and helpers for the main contact-entry form: RST entry defaults, band selection from
 * the per-band header labels, "new" indicators checked against the worked lists of the current
 * band, the CW repeat timers, network check messages, menu toggles, theme resets, and window
 * resize handling. Most handlers read or write shared static settings in Variables, such as
 * currentBand, RecordRST and LeapOverRSTFields, so a change made in one handler shows up in the
 * checks done by the others. Control updates go through FormFunctions helpers, layout through
 * FormResize, and logging, spotting and saving through MainWorker. Band clicks set
 * Variables.currentBand before calling mnuBandChangeActions, and the indicator checks choose their
 * list from that value.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Linq;
using System.Speech.Synthesis;
using System.Drawing;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        #region Methods

        #region Form1

        /// <summary>
        /// Runs when the sent-RST box gets focus and either moves focus on with a Tab keystroke or
        /// fills in a default report. A box that already has text, with leap-over turned off, is
        /// left alone so the user can edit it.
        /// </summary>
        private void txtEntryRSTS_Enter(object sender, EventArgs e)
        {
            // Skip the field when RST recording is off, or when it already holds a report and the
            // user has chosen to leap over RST fields.
            if (Variables.RecordRST == false||(txtEntryRSTS.Text.Length > 0 && Variables.LeapOverRSTFields))
            {
                SendKeys.Send("{tab}");
            }
            else if (txtEntryRSTS.Text.Length == 0)
            {
                // The default comes from the category that RigInterface.PH_CWorDig returns for the
                // current mode; for any category other than CW, PH or DIG the box stays empty.
                if(RigInterface.PH_CWorDig(Variables.currentMode) == "CW")txtEntryRSTS.Text = Variables.RSTDefaultCW;
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH") txtEntryRSTS.Text = Variables.RSTDefaultPH;
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG") txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                // Leap-over moves on only after the default is filled in, so the report is still
                // recorded without a stop in this field.
                if (Variables.LeapOverRSTFields)
                {
                    SendKeys.Send("{tab}");
                }
            }
        }

        /// <summary>
        /// Flips the leap-over setting and keeps the menu check mark matching it.
        /// </summary>
        private void leapOverRSTFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Variables.LeapOverRSTFields)
            {
                leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
            }
            else
            {
                leapOverRSTFieldToolStripMenuItem.Checked = true;
                Variables.LeapOverRSTFields = true;
            }
        }

        /// <summary>
        /// Flips RST recording. Leap-over only makes sense while RST is recorded, so it is tied to
        /// this setting.
        /// </summary>
        private void recordRSTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(Variables.RecordRST)
            {
                Variables.RecordRST = false;
                recordRSTToolStripMenuItem.Checked = false;
                // Turning recording off also clears and disables leap-over, so txtEntryRSTS_Enter
                // skips the field only because recording is off.
                leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
                leapOverRSTFieldToolStripMenuItem.Enabled = false;
            }
            else
            {
                Variables.RecordRST = true;
                recordRSTToolStripMenuItem.Checked = true;
                // Turning recording back on re-enables the leap-over item but leaves it unchecked;
                // the user has to select it again.
                leapOverRSTFieldToolStripMenuItem.Enabled = true;
            }
        }

        #endregion Form 1

        #region frmLog 

        private void lstCountryWorked_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void txtEntrySpcNum_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows lblNewST when the state entered has not been worked on the current band. The label
        /// is hidden first, so any early return leaves it hidden.
        /// </summary>
        private void CheckForNewLabelStateDisplay()
        {
            FormFunctions.SetControlVisibility(this, lblNewST, false);
            // A one-character entry matches too many list items to mean anything, so at least two
            // characters are needed before the check runs.
            if (FormFunctions.ReadControlTextLength(this, txtEntryState) > 1)
            {
                int index = -1;

                bool found = false;

                if (FormFunctions.ReadControlTextLength(this, txtEntryState) > 1)
                {
                    found = true;

                    // 160
                    if (Variables.currentBand == "160")
                    {
                        // ListBox.FindString does a case-insensitive prefix search and returns -1
                        // when nothing matches; for example, "tx" would match an item that starts
                        // with "TX".
                        index = lstCountryWorked160.FindString(txtEntryState.Text);
                    }

                    // 80
                    if (Variables.currentBand == "80")
                    {
                        index = lstCountryWorked80.FindString(txtEntryState.Text);
                    }

                    // 40
                    if (Variables.currentBand == "40")
                    {
                        index = lstCountryWorked40.FindString(txtEntryState.Text);
                    }

                    // 20
                    if (Variables.currentBand == "20")
                    {
                        index = lstCountryWorked20.FindString(txtEntryState.Text);
                    }

                    // 15
                    if (Variables.currentBand == "15")
                    {
                        index = lstCountryWorked15.FindString(txtEntryState.Text);
                    }


                    // 10
                    if (Variables.currentBand == "10")
                    {
                        index = lstCountryWorked10.FindString(txtEntryState.Text);
                    }
                }

                // A match in the current band's list means the state was already worked there, so
                // the label stays hidden.
                if (index > -1) return;

                if (found)
                {
                    FormFunctions.SetControlVisibility(this, lblNewST, true);
                }
            }
        }

        /// <summary>
        /// Same check as CheckForNewLabelDisplay's state version, but for the country entry and
        /// lblNew. Only the list for the band in Variables.currentBand is searched.
        /// </summary>
        private void CheckForNewLabelDisplay()
        {
            FormFunctions.SetControlVisibility(this, lblNew, false);
            // Entries shorter than two characters leave lblNew hidden. If the current band is none
            // of the six listed, index stays -1 and the label is shown.
            if (FormFunctions.ReadControlTextLength(this, txtEntryCountryWorked) > 1)
            {
                int index = -1;

                bool found = false;

                if (FormFunctions.ReadControlTextLength(this, txtEntryCountryWorked) > 1)
                {
                    found = true;

                    // 160
                    if (Variables.currentBand == "160")
                    {
                        index = lstCountryWorked160.FindString(txtEntryCountryWorked.Text);
                    }

                    // 80
                    if (Variables.currentBand == "80")
                    {
                        index = lstCountryWorked80.FindString(txtEntryCountryWorked.Text);
                    }

                    // 40
                    if (Variables.currentBand == "40")
                    {
                        index = lstCountryWorked40.FindString(txtEntryCountryWorked.Text);
                    }

                    // 20
                    if (Variables.currentBand == "20")
                    {
                        index = lstCountryWorked20.FindString(txtEntryCountryWorked.Text);
                    }

                    // 15
                    if (Variables.currentBand == "15")
                    {
                        index = lstCountryWorked15.FindString(txtEntryCountryWorked.Text);
                    }


                    // 10
                    if (Variables.currentBand == "10")
                    {
                        index = lstCountryWorked10.FindString(txtEntryCountryWorked.Text);
                    }
                }

                // For example, with currentBand "20" and "Jap" typed, a list item starting with
                // "Japan" gives an index of 0 or more, and lblNew is not shown.
                if (index > -1) return;

                if (found)
                {
                    FormFunctions.SetControlVisibility(this, lblNew, true);
                }
            }

        }

        /// <summary>
        /// Shows lblNew2 when the zone entry is not in the other-multiplier collection for the
        /// current band. Any exception is swallowed, so a failure leaves the label as it was last
        /// set.
        /// </summary>
        private void CheckForNew2LabelDisplay()
        {
            try
            {

                FormFunctions.SetControlVisibility(this, lblNew2, false);

                // Gives lblEntry3 the background of lblEntry4 and keeps its own text color before
                // the check runs.
                FormFunctions.SetNewControlColor(this, lblEntry3, lblEntry3.ForeColor, lblEntry4.BackColor);

                if (FormFunctions.ReadControlTextLength(this, txtEntryCQZone) > 1)
                {
                    bool found = true;

                    if (FormFunctions.ReadControlTextLength(this, txtEntryCQZone) > 1)
                    {
                        found = true;

                        // 160
                        if (Variables.currentBand == "160")
                        {
                            // Contains is an exact match on the whole entry, unlike the prefix
                            // search that the country and state checks use.
                            found = OtherMultiplierLists.OtherMultipliersSections160.Contains(txtEntryCQZone.Text);
                        }
                        else if (Variables.currentBand == "80")
                        {
                            found = OtherMultiplierLists.OtherMultipliersSections80.Contains(txtEntryCQZone.Text);
                        }
                        else if (Variables.currentBand == "40")
                        {
                            found = OtherMultiplierLists.OtherMultipliersSections40.Contains(txtEntryCQZone.Text);
                        }
                        else if (Variables.currentBand == "20")
                        {
                            found = OtherMultiplierLists.OtherMultipliersSections20.Contains(txtEntryCQZone.Text);
                        }
                        else if (Variables.currentBand == "15")
                        {
                            found = OtherMultiplierLists.OtherMultipliersSections15.Contains(txtEntryCQZone.Text);
                        }
                        else if (Variables.currentBand == "10")
                        {
                            found = OtherMultiplierLists.OtherMultipliersSections10.Contains(txtEntryCQZone.Text);
                        }
                    }



                    // found starts as true, so a band outside the six listed never shows lblNew2.
                    if (found == false)
                    {
                        FormFunctions.SetControlVisibility(this, lblNew2, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            
            EscReset();
            
        }


        /// <summary>
        /// Polls the keyer while CW repeat is active. When the keyer reports a status of 0, this
        /// timer stops and LooptimerDelay takes over to wait out the repeat gap.
        /// </summary>
        private void tmrWinkeyStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                // The poll rate is set to 50 ms here, whatever interval the timer was started
                // with.
                if (tmrWinkeyStatus.Interval != 50)
                {
                    tmrWinkeyStatus.Interval = 50;
                }

                if(CW.RepeatOn == false)
                {
                    tmrWinkeyStatus.Enabled = false;
                    return;
                }

                // Stopping this timer before starting the delay timer keeps the poll from starting
                // a second delay while the first one runs.
                if (Winkey.WKStatus == 0)
                {
                    tmrWinkeyStatus.Enabled = false; //Stop the timer so it doesn't loop again.
                    // RepeatDelay is in seconds and Interval is in milliseconds; for example, 2.5
                    // seconds gives 2500 ms.
                    LooptimerDelay.Interval = Convert.ToInt32(CW.RepeatDelay * 1000);
                    LooptimerDelay.Enabled = true;
                }
            }
            catch
            {
            }

        }

        private void lstCountryWorked160_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void txtEntryNameR_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblBand_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Highlights the header label of the current band. Every header is first reset to the
        /// background of lblRecentContacts, so only one stays crimson after a band change.
        /// </summary>
        private void ColorDXLabelHeadersForCurrentBand()
        {
            // Without this reset, the label of the band that was current before would stay
            // crimson.
            lbl160.BackColor = lblRecentContacts.BackColor;
            lbl80.BackColor = lblRecentContacts.BackColor;
            lbl40.BackColor = lblRecentContacts.BackColor;
            lbl20.BackColor = lblRecentContacts.BackColor;
            lbl15.BackColor = lblRecentContacts.BackColor;
            lbl10.BackColor = lblRecentContacts.BackColor;

            // 160
            if (Variables.currentBand == "160")
            {
                lbl160.BackColor = Color.Crimson;
            }


            // 80
            if (Variables.currentBand == "80")
            {
                lbl80.BackColor = Color.Crimson;
            }

            // 40
            if (Variables.currentBand == "40")
            {
                lbl40.BackColor = Color.Crimson;
            }

            // 20
            if (Variables.currentBand == "20")
            {
                lbl20.BackColor = Color.Crimson;
            }

            // 15
            if (Variables.currentBand == "15")
            {
                lbl15.BackColor = Color.Crimson;
            }


            // 10
            if (Variables.currentBand == "10")
            {
                lbl10.BackColor = Color.Crimson;
            }


        }

        /// <summary>
        /// Each band label click sets the shared band first, then runs the common band-change
        /// actions, then checks the matching menu item, and returns focus to the call entry so the
        /// user can keep typing.
        /// </summary>
        private void lbl160_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "160";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand160, true);
            txtEntryCall.Focus();
        }

        private void lbl80_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "80";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand80, true);
            txtEntryCall.Focus();
        }

        private void lbl40_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "40";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand40, true);
            txtEntryCall.Focus();
        }

        private void lbl20_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "20";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand20, true);
            txtEntryCall.Focus();
        }

        private void lbl15_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "15";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand15, true);
            txtEntryCall.Focus();
        }

        private void lbl10_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "10";
            mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, mnuBand10, true);
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Shared by all six per-band country lists. A click copies the selected country into the
        /// country entry and then clears the selection.
        /// </summary>
        private void ProcessLstCountryClick(object sender)
        {
            // The cast expects sender to be a ListBox; each caller in this form passes one of the
            // lstCountryWorked lists.
            ListBox lst = (ListBox)sender;

            if (lst.Items.Count > 0)
            {
                // ListBox.Text is the text of the selected item. ClearSelected afterwards means
                // the next click on the same item changes the selection again.
                txtEntryCountryWorked.Text = lst.Text;
                lst.ClearSelected();
            }
            txtEntryCall.Focus();
   
        }

        private void lstCountryWorked160_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);
        }

        private void lstCountryWorked80_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);

        }

        private void lstCountryWorked40_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);

        }

        private void lstCountryWorked20_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);

        }

        private void lstCountryWorked15_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);
        }

        private void lstCountryWorked10_Click(object sender, EventArgs e)
        {
            ProcessLstCountryClick(sender);
        }

        private void lblMode_Click(object sender, EventArgs e)
        {

        }

        private void txtEntryITUz_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the contact's point value from continent and country. A different continent gives 3
        /// points, the same continent gives 2, and the same country gives 1.
        /// </summary>
        private void CalculatePoints()
        {

            string userZone = Variables.userCQZone;

            if (userZone.Length == 1) userZone = "0" + userZone;

            // 3 is the default, used whenever the zone or country entry is empty or the continents
            // differ.
            txtEntryPoints.Text = "3";
            // For example, with user continent "EU", a contact whose continent entry is "EU" in a
            // different country gets 2; with continent "NA" it gets 3.
            if (txtEntryCQZone.TextLength > 0 && txtEntryCountryWorked.TextLength > 0 && Variables.userContinent == txtEntryContinent.Text)
            {
                // The country comparison ignores case, so "germany" and "Germany" both count as
                // the user's own country.
                if (Variables.userCountry.ToUpper() == txtEntryCountryWorked.Text.ToUpper())
                {
                    txtEntryPoints.Text = "1";
                }
                else txtEntryPoints.Text = "2";
            }

        }

        private void txtEntryCQZone_TextChanged(object sender, EventArgs e)
        {
            CheckForNew2LabelDisplay();
        }

        /// <summary>
        /// Adds the fixed hover text for the band headers and the zones label. A single balloon
        /// ToolTip instance covers all seven controls.
        /// </summary>
        private void SetToolTipsStatic()
        {
            // ShowAlways lets the tips appear even when the form is not the active window.
            ToolTip ToolTipbands = new ToolTip {ToolTipIcon = ToolTipIcon.Info, IsBalloon = true, ShowAlways = true};

            ToolTipbands.SetToolTip(lbl160, "(Countries + States + Provinces) / Zones worked on 160.");
            ToolTipbands.SetToolTip(lbl80, "(Countries + States + Provinces) / Zones worked on 80.");
            ToolTipbands.SetToolTip(lbl40, "(Countries + States + Provinces) / Zones worked on 40.");
            ToolTipbands.SetToolTip(lbl20, "(Countries + States + Provinces) / Zones worked on 20.");
            ToolTipbands.SetToolTip(lbl15, "(Countries + States + Provinces) / Zones worked on 15.");
            ToolTipbands.SetToolTip(lbl10, "(Countries + States + Provinces) / Zones worked on 10.");
            ToolTipbands.SetToolTip(label7, "Zones worked on your current band.");


        }
        #endregion frmLog

        #region Network functions
        // TCP network 
        private void tmrTCPCheckRequest_Tick(object sender, EventArgs e)
        {
            // Only a networked client polls the server; a stand-alone station or the server
            // returns at once.
            if (NetworkLogging.TCPNetworkLogging == false || NetworkLogging.TCPNetworkClient == false) return;

            // Sends the check request to the server each time this timer fires.
            NBaC.SendFromClientToServer("<BOR><NTWK><CHECK>");
        }

        //server related
        private void TellTCPClientsAboutFileChange()
        {
            //should never be called if network logging is not enabled and running as server
            if (NetworkLogging.TCPNetworkLogging && !NetworkLogging.TCPNetworkClient)
                NBaC.SendFromServerToClients("<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName
                    + "</FROM><TRANSACTION>CHECK</TRANSACTION><XMLDATA>"
                    + "<COUNT>" + MainWorker.CCounter.ToString()
                    + "</COUNT><LAST>" + MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString()
                    + "</LAST></XMLDATA><EOR>");


        }
        #endregion
        #region Event Handlers
        #region Menu

        /// <summary>
        /// Beeps, shows a donation message, and opens the donation page in the default browser only
        /// if the user answers Yes.
        /// </summary>
        private void donateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Media.SystemSounds.Beep.Play();
            if (MessageBox.Show("In response to the often asked question, for which Jane and I are extremely grateful...\r\n\r\n" +
                "'I know your upgrades are free, but I also realize how much time and effort coding enhancements and new programs takes and " +
                "that your pricing policy doesn't fully reflect that. Can I send you something to show my appreciation for your continued efforts?'\r\n\r\n" +
                "Yes, thanks so much, your continued support in any amount is very welcome and deeply appreciated!\r\n\r\n" +
                "Please click Yes to easily donate on line, or send cash, a check or money order, payable to Example Software Inc. to:\r\n\r\n" +
                "J. Sample Author, N0CALL\r\n100 Example Rd\r\nSpringfield, ST, 00000-0000\r\n\r\n" +
                "Thanks so much for your continued support!",
                "Thanks so much for your continued support!", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {

                // Process.Start with a web address opens it in the system's default handler for
                // that address.
                Process.Start("http://www.logger.example/donations.html");
            }

        }

        #endregion Menu

        #region DX Spot

        private void lvDXSpot_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter on the spot list acts like a click; Handled stops the default beep.
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                lvDXSpot_Click(sender, e);
            }
        }
        #endregion DX Spot

        /// <summary>
        /// Opens the contest upload dialog modally and pauses fileTimer for as long as the dialog
        /// is open.
        /// </summary>
        private void webUploadContestStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // fileTimer is turned back on only after ShowDialog returns, when the user has closed
            // the dialog.
            fileTimer.Enabled = false;
            frmWebContestUploaderOther wc = new frmWebContestUploaderOther();
            wc.ShowDialog();
            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Flips the this-PC-only rate option and redraws the time and rate labels at once so the
        /// change is visible.
        /// </summary>
        private void qSOsHrRateThisPCOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == false)
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = true;
            }
            else
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = false;
            }

            UpdateTimeLabels();
        }

        /// <summary>
        /// Rewrites a numeric bearing as compass letters when that option is set. Any parse or
        /// substring error is swallowed.
        /// </summary>
        private void lblFormBearing_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if(Variables.BearingAsCompassPoint)
                {
                    // The text is expected to start with the 9-character prefix "Bearing: ", so a
                    // number can only follow when the length is more than 8.
                    if(lblFormBearing.Text.Length > 8)
                    {
                        double bearing = 0.0;
                        // For example, "Bearing: 45" gives "45" after index 9, which parses to
                        // 45.0. A text that already holds letters does not parse, so setting it
                        // again does not loop.
                        if (double.TryParse(lblFormBearing.Text.Substring(9, lblFormBearing.Text.Length - 9), out bearing))
                        {
                            // Setting the text here raises this handler again; the second pass
                            // stops at the failed parse.
                            FormFunctions.SetTextToControl(this, lblFormBearing, "Bearing: " + MiscellaneousFunctions.ConvertBearingToLetters(bearing), 0, true);
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Opens the Super Check Partial settings modally, then opens the separate results form if
        /// the new settings call for it.
        /// </summary>
        private void superCheckPartialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSuperCPSettings sp = new frmSuperCPSettings();
            sp.ShowDialog();
            // The results form opens only if it is not already showing, SCP is enabled, and
            // results are set to show on their own form.
            if(SuperCheckPartial.currentlyShowingForm == false && SuperCheckPartial.SCPEnabled == true && SuperCheckPartial.showResultsOnSeperateForm == true)
            {
                frmSCP frmSCP = new frmSCP(txtEntryCall);
                // Setting Owner keeps the results window above the main form and ties it to the
                // main form's minimize and close.
                frmSCP.Owner = this;
                frmSCP.Show();
                txtEntryCall.Focus();
            }
        }

        /// <summary>
        /// Resets column widths by deleting the saved width file once the user confirms; the
        /// default button is No.
        /// </summary>
        private void widthsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure that you want to reset your column widths to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // NeedToSaveColumnWidth is cleared even when no width file exists.
                NeedToSaveColumnWidth = false;
                // The restart message appears only when a width file was found and deleted.
                if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnWidth.xml") == true)
                {


                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + "\\MainListColumnWidth.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Resets column order the same way as widthsToolStripMenuItem_Click, using the order file
        /// and the NeedToSaveColumnOrder flag.
        /// </summary>
        private void orderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure that you want to reset your column order to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                NeedToSaveColumnOrder = false;
                if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnOrder.xml") == true)
                {
                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + "\\MainListColumnOrder.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Lets FormResize record the state at the start of a drag resize, for use by
        /// Form1_ResizeEnd.
        /// </summary>
        private void Form1_ResizeBegin(object sender, EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }

        /// <summary>
        /// Ends a manual resize. The third flag passed to FormResize depends on userFormSize, and
        /// then the layout cleanup runs.
        /// </summary>
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // userFormSize of 1 selects the option set that also scales the menu font in
            // ResizeCleanup.
            if (Variables.userFormSize == 1)
            {
                FormResize.UserManualResizeEnd(this, true, true, true, true);
            }
            else
            {
                FormResize.UserManualResizeEnd(this, true, true, false, true);
            }

            ResizeCleanup();

            // Each resize clears NeedToSaveColumnWidth, the same flag the width reset clears.
            NeedToSaveColumnWidth = false;
        }

        private void btnSpotLast_Click(object sender, EventArgs e)
        {
            MainWorker.SpotLast(this.lblDialogue);
            txtEntryCall.Focus();
        }

        private void preContestChecklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.logger.example/help/contestchecklist.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Retrieve Web Page", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void applicationProgramInterfaceAPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmN3FJPTCP frmN = new frmN3FJPTCP();
            frmN.ShowDialog();
        }

        private void historyFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmHistoryFile frmHF = new frmHistoryFile();
            frmHF.ShowDialog();
        }

        private void transferViaAPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            N3FJPAPIClient.AddDirect("TRUE");
        }

        private void dXSpotsSummaryGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDXSpottingGraph2 f = new frmDXSpottingGraph2();
            f.Show();
        }

        private void txtEntryRSTR_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clicking the dialogue label logs the contact, but only when a call sign has been
        /// entered.
        /// </summary>
        private void lblDialogue_Click(object sender, EventArgs e)
        {
            if(txtEntryCall.TextLength > 0)
            {
                LogTheContact();
            }
        }

        private void lblFormBearing_Click(object sender, EventArgs e)
        {
            MainWorker.LabelBearingLongPath(this.lblFormBearing);
        }

        /// <summary>
        /// Copies a one-line summary of the current entry to the clipboard. Clipboard errors, such
        /// as another program holding the clipboard, are swallowed.
        /// </summary>
        private void lblEntryCall_Click(object sender, EventArgs e)
        {
            try
            {
               // For example: "Trying: X1AB, Japan, 14.025, 20 CW!"
               Clipboard.SetText("Trying: " + txtEntryCall.Text + ", " + txtEntryCountryWorked.Text + ", " + txtEntryFrequency.Text + ", " + txtEntryBand.Text + " " + txtEntryMode.Text + "!");
            }
            catch { }
        }

        /// <summary>
        /// Updates the operating-time clock through MainWorker, redraws the total, and returns
        /// focus to the call entry.
        /// </summary>
        private void lblOperatingTime_Click(object sender, EventArgs e)
        {
            MainWorker.UpdateOpTimeClockToRobotQuestion();
            UpdateTotalOperatingTime();
            txtEntryCall.Focus();
        }

        private void n3FJPHTMLFormattedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            webUploadContestStatusToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opens the same upload dialog as webUploadContestStatusToolStripMenuItem_Click, with
        /// fileTimer paused while it is open.
        /// </summary>
        private void otherOnlineScoreSitesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;
            frmWebContestUploaderOther wc = new frmWebContestUploaderOther();
            wc.ShowDialog();
            fileTimer.Enabled = true;
        }
        #endregion Event Handlers

        private void spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.ToggleSpotStationsOnEntry(this, this.lblDialogue,spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }

        private void jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.ToggleJumpToNextDXSpotOnEntry(this, this.lblDialogue, jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }

        /// <summary>
        /// Opens the band map as a non-modal owned window. It gets the entry text boxes so it can
        /// work with the current contact's fields.
        /// </summary>
        private void bandMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmBandMap frmbm = new frmBandMap(txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryNameR, txtEntryComments, txtEntryState, txtEntryCountyR);
            frmbm.Owner = this;
            frmbm.Show();
            txtEntryCall.Focus();
        }

        private void largeDXSpotsFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSeparateDXForm();
        }

        private void shortcutListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.DisplayShortcutListForm(this);
        }

        /// <summary>
        /// Handles resize events, including maximize and restore. Nothing runs while LoadingForm1
        /// is set, so layout is not adjusted before the form has finished loading.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // The current mouse buttons are passed so FormResize can tell a button-driven resize
            // from other resize events.
            if(LoadingForm1 == false)
            {
                if (Variables.userFormSize == 1)
                {
                    FormResize.FormMaximizeButtonEvent(this, Control.MouseButtons, true, true, true);
                }
                else
                {
                    FormResize.FormMaximizeButtonEvent(this, Control.MouseButtons, true, false, false);
                }

                ResizeCleanup();
            }
        }

        #region catch things like double click the upper frame of the form
        /// <summary>
        /// Intercepts window messages so that a double click on the title bar goes through
        /// FormResize instead of the default maximize or restore.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            // WM_NCLBUTTONDBLCLK is a left double click in the non-client area, such as the
            // caption bar.
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {

                if (Variables.userFormSize == 1)
                {
                    FormResize.FormDoubleClickEvent(this, true);
                }
                else
                {
                    FormResize.FormDoubleClickEvent(this, false);
                }

                ResizeCleanup();

                // The message is marked handled and not passed to base.WndProc, so Windows does
                // not also maximize or restore the window.
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns true when the form exactly fills the primary screen's working area. Otherwise it
        /// offers to resize the form, and it returns true only if the user confirms the result,
        /// after which the settings are saved.
        /// </summary>
        private bool CheckFormWidthAndHeight()
        {
            // Both width and height must match exactly; a form that is one pixel off goes to the
            // prompt.
            if (this.Width == Screen.PrimaryScreen.WorkingArea.Width && this.Height == Screen.PrimaryScreen.WorkingArea.Height)
            {
                return true;
            }


            if (MessageBox.Show("The height and width of the form must match the height and width of your primary screen's working area.\r\n\r\nForm Height = " + this.Height.ToString() +
                "\r\nScreen Height = " + Screen.PrimaryScreen.WorkingArea.Height.ToString() + "\r\n\r\nForm Width = " + this.Width.ToString() +
                "\r\nScreen Width = " + Screen.PrimaryScreen.WorkingArea.Width.ToString() +
                "\r\n\r\nDo you wish to set AC Log to your screen dimensions now?" , "Correct Dimensions", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                object sender = new object();
                EventArgs e = new EventArgs();

                // Moves the form to the top-left of the working area first, so the new size does
                // not run off the screen.
                this.Left = Screen.PrimaryScreen.WorkingArea.Left;
                this.Top = Screen.PrimaryScreen.WorkingArea.Top;

                // The size change is wrapped in the resize begin and end handlers so FormResize
                // treats it like a manual drag. The sender and e values are placeholders.
                Form1_ResizeBegin(sender, e);
                this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                Form1_ResizeEnd(sender, e);

                // DoEvents lets the form repaint at its new size before the user is asked whether
                // it looks right.
                Application.DoEvents();
                if (MessageBox.Show("Form size updated.  Do you wish to proceed?\r\n\r\nIf the form is accurately filling your monitor, please click Yes to continue.  Otherwise, your customizations may not display properly after you close and restart AC Log.", "Proceed?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Settings are saved only after the user confirms. A No answer returns false
                    // and leaves the new size unsaved.
                    MainWorker.SaveSettings();
                    return true;
                }
                return false;
            }
            return false;
        }

        #endregion Methods

        /// <summary>
        /// Repositions controls after any resize path: a drag, maximize or restore, or a caption
        /// double click.
        /// </summary>
        private void ResizeCleanup()
        {
            // Keeps the menu strip at the top edge after the resize.
            menuStrip1.Top = 0;

            // Aligns the recent-contacts option controls and the Find button vertically with
            // lblRecentContacts, and the call-portion checkbox with label4.
            FormResize.PositionControlOnControlVerticalOffset(this.radioButtonLast20, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.radioButtonAl, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.checkBox1, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.btnFind, this.lblRecentContacts, 2, false);
            FormResize.PositionControlOnControlVerticalOffset(this.chkAnyPortionOfCall, this.label4, 0, true);

            // The menu font is reduced to fit only for userFormSize 1.
            if (Variables.userFormSize == 1)
            {
                FormResize.ScaleDownFontToContrlSize(this.menuStrip1);
            }

        }

        /// <summary>
        /// After the user confirms, restores the light theme colors, reapplies them to the
        /// controls, and recolors the worked-section indicators, which take their colors from the
        /// theme.
        /// </summary>
        private void resetColorsToLightThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(DarkMode.VerifyResetMessage(this.lblDialogue))
            {
                DarkMode.ResetLightThemeColors();
                // Without reapplying, the controls would keep their old colors until the form is
                // reloaded.
                AssignColors(false);
                ColorSectionsWorkedOnLoad();
            }
        }

        private void resetColorsToDarkThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DarkMode.VerifyResetMessage(this.lblDialogue))
            {
                DarkMode.ResetDarkThemeColors();
                AssignColors(false);
                ColorSectionsWorkedOnLoad();
            }
        }

        /// <summary>
        /// Creates the gray-line map form and passes it this form; the new instance is not stored
        /// here.
        /// </summary>
        private void grayLineMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SolarTerminatorForm stf = new SolarTerminatorForm(this);
        }

        private void askJulietChatbotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Juliet juliet = new Juliet(this);
        }

        private void thirdPartyAcknowledgementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ThirdPartyAcknowledgementsForm ta = new ThirdPartyAcknowledgementsForm(this);
        }

        /// <summary>
        /// Shows the 3830 score summary in a modal text viewer, with the heading both as the window
        /// caption and at the top of the text.
        /// </summary>
        private void scoresToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string preText = "\r\n CQ WPX RTTY 3830 Scores Submission Summary";
            frmViewText frmVT = new frmViewText(preText + "\r\n\r\n" + OtherMultiplierLists.Scores3830Calculator(), preText, false);
            frmVT.ShowDialog();
        }

        #endregion Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
