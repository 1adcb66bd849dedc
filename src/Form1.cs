/*
 * Runs the main contest entry form's logging workflow: moving off the call field triggers
 * previous-contact, dupe and history lookups, a one-second timer refreshes clocks, rig frequency,
 * listing and TCP entry checks, and a one-minute timer recomputes rate labels and the telnet
 * keep-alive. PreLogCheck validates and normalises the entry fields before a contact is logged.
 * AssignLabelsAndEventsOnLoad must run before SetToolTips and LookupFullSectionName, because it
 * fills the shared MainWorker section arrays and SectionCounter that both read. A one-shot startup
 * timer shows the splash dialog, starts telnet and SCP, and opens the optional companion forms
 * before handing off to MainWorker.OnStartAfterLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;                       //for GetHostName
using System.Windows.Forms;
using FENVIDEX_RTTY_Logger;
using System.Linq;

namespace ZalleDor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when focus leaves the call field and fills the rest of the entry from earlier data.
        /// The lookups run in a fixed order: the log, then the dupe list, then the history file,
        /// then the Canadian province rule, then clearing the state. Later steps only fill fields
        /// that earlier steps left blank, or clear them for other countries. Nothing happens when
        /// the call field is empty.
        /// </summary>
        public void txtEntryCall_Leave(object sender, System.EventArgs e)
        {
            // Control names are compared as plain strings, so renaming any of these controls in
            // the designer quietly re-enables the lookup when that control is clicked.
            if (this.ActiveControl.Name == "listView1" ||                   //do not look up previous contacts when one of the controls are clicked
                this.ActiveControl.Name == "btnLogContact" ||
                this.ActiveControl.Name == "menuStrip1" ||
                this.ActiveControl.Name == "lvDXSpot" ||
                this.ActiveControl.Name == "btnFind" ||
                this.ActiveControl.Name == "btnClear" ||
                this.ActiveControl.Name == "btnSpotLast")
            {
                return;
            }

            if (txtEntryCall.TextLength > 0)
            {
                // Runs first so values from the most recent logged contact take priority over the
                // dupe sheet and history file fills below.
                PreviousContactInfo(txtEntryCall.Text);         //fill in name, section and state if same as last contact and blank

                if (Variables.ListPreviousMatchesOnCallTab)
                {
                    DupeCheck.ListPrevousContacts(txtEntryCall.Text, listView1);      //list previous contacts
                }

                if (Variables.FillFieldsWhenTabbingFromCall)
                {
                    FillFieldsWhenTabbingFromCallField();           //fill in name, section and state if found in dupe sheet or history file
                }

                DupeCheckForm1TabFromCall();                        //display dupe checking information

                // A throwaway TextBox takes every output slot of LookupCall that this form does
                // not use. As a result only the dialogue label, the received name and the state
                // field are filled from the history file.
                System.Windows.Forms.TextBox unusedTextBox = new System.Windows.Forms.TextBox();
                HistoryFile.LookupCall(txtEntryCall.Text, lblDialogue, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, txtEntryNameR, unusedTextBox, unusedTextBox, unusedTextBox, txtEntryState, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, unusedTextBox, 0);
                HistoryFile.NameForDialogue(txtEntryNameR, lblDialogue, txtEntryCall.Text);

                // Only applies when earlier steps left the state blank and the country resolved to
                // "Canada". It derives the province from the prefix field, not from the full call.
                if (txtEntryState.TextLength == 0 && txtEntryCall.TextLength > 0 && txtEntryCountryWorked.Text == "Canada")
                {
                    txtEntryState.Text = BandSectionStateLookup.CanadianSectionFromCall(txtEntryPrefix.Text, 1);
                }//lookup appropriate section/province if appropriate

                // Runs after every fill step so a state picked up from history or a previous
                // contact is dropped for countries other than USA and Canada.
                CheckAndClearStateField();

                // MainWorker.CallTab runs last, after all local fields have been filled, so it
                // sees the completed entry.
                N3FJPAPIClient.CheckMasterFileForEntity(txtEntryCountryWorked.Text, lblDialogue, "COUNTRYWORKED");  //lookup country in MST
                MainWorker.CallTab(txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);             //distribute the call sign

                // Exact, case-sensitive match on one call sign; it only beeps and writes a
                // greeting into the dialogue label, tinted light cyan.
                if (txtEntryCall.Text == "FENVIDEX")
                {
                    System.Media.SystemSounds.Beep.Play();
                    lblDialogue.BackColor = Color.LightCyan;
                    lblDialogue.Text = "FENVIDEX, Pat, wrote this software!  Please say hi!";
                }
            }
        }

        /// <summary>
        /// Compares case-insensitively, so "usa" and "Canada" both keep the state. Any other
        /// country, including a blank one, clears the field.
        /// </summary>
        private void CheckAndClearStateField()
        {
            if (txtEntryCountryWorked.Text.ToUpper() != "USA" &&
                txtEntryCountryWorked.Text.ToUpper() != "CANADA")
            {
                txtEntryState.Text = "";
            }
        }

        private void txtDXSpotting_TextChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonLast20_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void radioButtonAl_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void chkAnyPortionOfCall_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Fires once per second. Any exception from the steps below is discarded by the empty
        /// catch, so one failing step also skips the steps after it for that tick.
        /// </summary>
        private void tmrSecond_Tick(object sender, EventArgs e)
        {
            try
            {
                UpdateClocks();
                DisplayFrequencyIfPolling();

                //List calls in main list (must be NOT listing now and there must be NO text in the call field)
                if (NetworkLogging.TCPNetworkLogging)
                {
                    // The main list is rebuilt only when a refresh is pending, the operator has no
                    // call typed, no listing is already running and the delete button is hidden.
                    // This keeps a rebuild from disturbing an entry in progress.
                    if (MainWorker.NeedToList &&
                        txtEntryCall.TextLength == 0 && !MainWorker.ListingNow && !btnDelete.Visible)
                    {
                        // The file timer is paused around the rebuild so it does not fire while
                        // the list is being repopulated.
                        fileTimer.Enabled = false;
                        MainWorker.ListCallsInMainList(this, listView1, -1);
                        fileTimer.Enabled = true;
                    }
                }

                //track time
                if (TrackOperatingTime == true)
                {
                    // Each tick adds exactly one second, so the operating time counts timer ticks
                    // rather than measured wall-clock time.
                    MainWorker.ContestSecondsElapsed++;
                    UpdateTotalOperatingTime();
                }

                // Applies only with keying option 3, in CW mode, while the small dialogue label is
                // showing and the Winkey status reads 0. The label is hidden unless keyboard
                // sending is active, then it is given the exit hint.
                if (CW.KeyingOption == 3 &&
                    Variables.currentMode == "CW" && 
                    lblSmallDialogue.Visible &&
                    Winkey.WKStatus == 0) //winkey keyboard processing
                {
                    if (!CW.keyboardSending)
                    {
                        FormFunctions.SetControlVisibility(this, lblSmallDialogue, false);
                    }
                    FormFunctions.SetTextToControl(this, lblSmallDialogue, "Press F12 to exit keyboard CW.", 0, true);
                }

                // Runs every tick, so its counter measures roughly the seconds waited since a TCP
                // entry was sent.
                CheckTCPEntryVerification();
            }
            catch { }
        }

        private void UpdateClocks()
        {
            MainWorker.UpdateClocks(lblTimeRegular, lblAMPM, lblTimeUTC, label5);
        }

        /// <summary>
        /// Builds a TimeSpan from whole seconds. For example, 3725 seconds becomes 1 h 2 min 5 s
        /// before formatting.
        /// </summary>
        private void UpdateTotalOperatingTime()
        {
            TimeSpan TSelapsed = new TimeSpan(0, 0, MainWorker.ContestSecondsElapsed);
            lblOperatingTime.Text = StringFunctions.FormatElapsedTime(TSelapsed);
        }

        /// <summary>
        /// Keeps the frequency label's visibility in step with rig polling. It is hidden when
        /// polling stops and shown again when polling resumes.
        /// </summary>
        private void DisplayFrequencyIfPolling()
        {
            if (lblUserFrequency.Visible && !RigInterface.PollingRig)
            {
                lblUserFrequency.Visible = false;
            }
            if (RigInterface.PollingRig)
            {
                if (!lblUserFrequency.Visible)
                {
                    lblUserFrequency.Visible = true;
                }

                // The label is only rewritten when the frequency text changes, which avoids
                // redrawing it every second.
                if (RigInterface.strFrequency != lblUserFrequency.Text)
                {
                    FormFunctions.SetTextToControl(this, lblUserFrequency, RigInterface.strFrequency, 0, true);
                }
            }
        }

        /// <summary>
        /// Counts seconds while a TCP entry is unconfirmed. On the fifth tick (counter greater than
        /// 4) it gives up: it resets the counter, marks the entry as verified so the warning shows
        /// only once, restores the last call and tells the operator the server is slow.
        /// </summary>
        private void CheckTCPEntryVerification()
        {
            if (NetworkLogging.TCPNetworkLogging)
            {
                if (TCPEntryVerified == false)
                {
                    TCPSecondsElapsedForVerification++;
                    if (TCPSecondsElapsedForVerification > 4)
                    {
                        TCPSecondsElapsedForVerification = 0;
                        TCPEntryVerified = true;
                        System.Media.SystemSounds.Beep.Play();
                        // Puts the call back in the entry field so the operator can re-enter the
                        // contact if the server never stored it.
                        txtEntryCall.Text = LastEnteredCall;
                        FormFunctions.SetTextToControl(this, lblDialogue, "The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.", 0, true);
                        MessageBox.Show("The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.\r\n\r\nIf you continue to have trouble with the server, try using a PC with a faster processor for your server and make sure that there aren't any programs such as virus protection software blocking the TCP ports or adding unnecessary encryption overhead.  Also, for faster performance, make sure that your server is hosting your log file on its local hard drive, not over the network.\r\n\r\nIf that doesn't correct the problem, switch to the File Share networking option by clicking Settings > Network from the menu options and following the directions on the form that appears.", "Server Failed to Respond.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }


        /// <summary>
        /// Fills the "your exchange" labels. The class label is fixed text and the section label
        /// shows the user's CQ zone. The state label is visible only when the user's country is
        /// exactly "USA" or "Canada".
        /// </summary>
        private void PopulateExchangeLabels()
        {
            lblUrCall.Text = Variables.userCall;
            lblUrClass.Text = "RS(T)"; //static
            lblUrSec.Text = Variables.userCQZone;
            lblUrState.Text = Variables.userState;

            if (Variables.userCountry == "USA" || Variables.userCountry == "Canada")
            {
                lblUrState.Visible = true;
            }
            else
            {
                lblUrState.Visible = false;
            }
        }

        /// <summary>
        /// Walks only the form's direct child controls; controls nested inside panels or group
        /// boxes are not visited. Each "lblSec" label is stored at the next index of the parallel
        /// MainWorker arrays, in Controls-collection order, and gets hover and click handlers. Each
        /// "txtEntry" text box gets the generic enter and leave handlers.
        /// </summary>
        private void AssignLabelsAndEventsOnLoad()
        {
            System.Collections.IEnumerator ctrlcolEnumerator = this.Controls.GetEnumerator();
            int n = 0;
            while (ctrlcolEnumerator.MoveNext())
            {
                if (ctrlcolEnumerator.Current is Label)
                {
                    Label lbl = (Label)ctrlcolEnumerator.Current;
                    // The upper-cased label text becomes the abbreviation key that
                    // LookupFullSectionName and SectionMouseHover match against.
                    if (lbl.Name.StartsWith("lblSec"))
                    {
                        MainWorker.lblSecAbbr[n] = lbl.Text.ToUpper();
                        MainWorker.lblSecCtl[n] = lbl;
                        lbl.MouseMove += new System.Windows.Forms.MouseEventHandler(SectionMouseHover);
                        lbl.MouseClick += new System.Windows.Forms.MouseEventHandler(SectionMouseClick);
                        n++;
                    }
                }

                if (ctrlcolEnumerator.Current is TextBox)
                {
                    TextBox txt = (TextBox)ctrlcolEnumerator.Current;
                    if (txt.Name.StartsWith("txtEntry"))
                    {
                        txt.Enter += new System.EventHandler(TextEntryGenericEnterEvent);
                        txt.Leave += new System.EventHandler(TextEntryGenericLeaveEvent);
                    }
                }
            }

            // SectionCounter sets how far SetToolTips and LookupFullSectionName search; both
            // depend on this method having run first.
            MainWorker.SectionCounter = n;
        }

        private void AssignColors(bool adjustfonts = true)
        {
            DarkMode.ColorContestConfigurable(this, listView1, lvDXSpot, adjustfonts);
        }        //only call this when changes have been made incase user has changed between dark and light mode

        private void lblRecentContacts_Click(object sender, EventArgs e)
        {
            MainWorker.CopyLastContactToClipboard();
        }

        /// <summary>
        /// Recolours one section label after a contact. ColorSectionsWorkedOnLoad below recolours
        /// them all from the loaded log.
        /// </summary>
        private void ColorSectionsWorkedSingle(string section)
        {
            OtherMultiplierLists.ColorSectionsSingle(this, section);
        }

        private void ColorSectionsWorkedOnLoad()
        {
            OtherMultiplierLists.ColorSectionsOnLoad(this);
        }

        /// <summary>
        /// Accepts a four-digit time without a colon and reformats it, so "1430" becomes "14:30"
        /// before validation. An invalid non-empty value keeps focus on the field.
        /// </summary>
        private void txtEntryTimeOn_Leave(object sender, EventArgs e)
        {
            if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
            {
                txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
            }
            if (txtEntryTimeOn.TextLength > 0 &&
                !StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text))
            {
                txtEntryTimeOn.Focus();
                MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Score is contact points times multipliers. For example, 250 points and 40 multipliers
        /// show as "10,000" with the N0 format.
        /// </summary>
        private void UpdateScoreLabels()
        {
            //lblQSO1
            FormFunctions.SetTextToControl(this, lblQSO1, QSOList.QSOlist.Count.ToString("N0"), 0, true);  //update qso count

            //lblQSO3
            int TotalMultipliers = OtherMultiplierLists.TotalMultipliers();

            //lblQSO2
            int TotalContactPoints = (int)MainWorker.TotalContactPoints;
            FormFunctions.SetTextToControl(this, lblQSO2, TotalContactPoints.ToString("N0"), 0, true);    //update contact points

            FormFunctions.SetTextToControl(this, lblQSO3, TotalMultipliers.ToString("N0"), 0, true);      //update total multipliers

            //lblQSO4
            FormFunctions.SetTextToControl(this, lblQSO4, (TotalContactPoints * TotalMultipliers).ToString("N0"), 0, true); //multiply the totals to determine score
            // Refreshes the 20- and 60-minute rate labels before their text is copied to the web
            // uploader below.
            UpdateTimeLabels();
            // The total score is parsed back from the formatted label text, group separators
            // included, rather than taken from the integer product.
            MainWorker.TotalScore = Convert.ToDouble(lblQSO4.Text);
            FormFunctions.SetTextToControl(this, lblSerialNext, MainWorker.DetermineSerialNumberSent(true), 0, true);

            WebContestStatusUploader.ValueScore1 = lblQSO1.Text;
            WebContestStatusUploader.ValueScore2 = lblQSO2.Text;
            WebContestStatusUploader.ValueScore3 = lblQSO3.Text;
            WebContestStatusUploader.ValueScore4 = lblQSO4.Text;
            WebContestStatusUploader.Q20 = lblQSO20.Text;
            WebContestStatusUploader.Q60 = lblQSO60.Text;
        }

        /// <summary>
        /// Counts recent contacts by walking the log from newest to oldest. Qs60 counts contacts up
        /// to 60 minutes old and Qs20 those under 21 minutes. The 20-minute count is multiplied by
        /// 3 to give an hourly rate.
        /// </summary>
        private void UpdateTimeLabels()
        {
            int Qs60 = 0;
            int Qs20 = 0;
            DateTime qsoTime = System.Convert.ToDateTime("1900/01/01");

            // Used only when the "this PC only" rate option is checked, to compare against each
            // contact's stored computer name.
            string myComputerName = Dns.GetHostName();
            // Iterates from the end because the early break below assumes the list is in time
            // order, newest last.
            for (int n = QSOList.QSOlist.Count - 1; n > -1; n--)
            {
                // Entries whose date and time text does not parse are skipped without stopping the
                // scan.
                if (DateTime.TryParse(QSOList.QSOlist[n].fldDateStr + " " + QSOList.QSOlist[n].fldTimeOnStr, out qsoTime))
                {
                    // With "this PC only" checked, contacts logged by other computers are skipped
                    // entirely. They neither count nor trigger the break.
                    if (!(qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == true) ||
                        (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == true &&
                        QSOList.QSOlist[n].fldComputerName == myComputerName))
                    {
                        TimeSpan timeCompare = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted() - qsoTime;
                        // Adds up days, hours and minutes into whole elapsed minutes, dropping
                        // seconds. For example, 1 day 2 h 5 min gives 1565.
                        int timeInMinutes = timeCompare.Minutes + (timeCompare.Hours * 60) + (timeCompare.Days * 24 * 60);
                        if (timeInMinutes < 21)
                        {
                            Qs20++;
                        }
                        // A contact exactly 60 minutes old still counts toward Qs60; the scan
                        // stops at the first one 61 or more minutes old.
                        if (timeInMinutes >= 61)
                        {
                            break; //we are reading in order so all remaining times in the array are older.
                        }
                        Qs60++;
                    }
                }
            }
            // For example, 7 contacts in the last 20 minutes display as a rate of 21.
            FormFunctions.SetTextToControl(this, lblQSO20, (Qs20 * 3).ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lblQSO60, Qs60.ToString(), 0, true);
            WebContestStatusUploader.Q20 = lblQSO20.Text;
            WebContestStatusUploader.Q60 = lblQSO60.Text;
        }

        private void tmrMinute_Tick(object sender, EventArgs e)
        {
            try
            {
                // Rate labels are refreshed every minute here even when no new contact is logged,
                // so older contacts age out of the counts.
                UpdateTimeLabels();
                //Telnet ping to keep us connected
                if (MainWorker.telnetWorker.TelnetEnabled() == true && MainWorker.telnetWorker.TelnetDXDataSource() == 0 && MainWorker.telnetWorker.TelnetKeepAliveEnabled())
                {
                    // The keep-alive counter advances only when telnet is enabled, its DX data
                    // source is 0 and keep-alive is switched on.
                    MainWorker.telnetWorker.IncrementKeepAliveCounter();
                }
                // Exceptions from any of these steps are swallowed by the empty catch below, so
                // the minute timer keeps running.
                WebContestStatusUploader.MinuteTick();
            }
            catch
            {

            }
        }
        //
        //--------------------------------------------------------------------------------
        private bool PreLogCheck()
        {
            // Validates the entry in a fixed order and stops at the first failure with a beep and
            // a message. It also changes fields in place: the call is upper-cased, a one-digit CQ
            // zone is padded, and the state is cleared for non-USA/Canada countries. It returns
            // true only when every check passes.
            txtEntryCall.Text = txtEntryCall.Text.ToUpper();
            CheckAndClearStateField();
            // The shared MainWorker pre-check runs before the local field checks and can reject
            // the entry on its own.
            if (MainWorker.PreLogCheck(txtEntryCall, lblDialogue, lblPossibleDuplicates) == false)
            {
                return false;
            }
            // For each missing required field, a message that mentions the space bar and tab keys
            // is written to the dialogue label.
            if (txtEntryCall.TextLength == 0)
            {
                System.Media.SystemSounds.Beep.Play();
                lblDialogue.Text = "Please type a call sign before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                txtEntryCall.Focus();
                return false;
            }

            if (txtEntryRSTR.TextLength == 0)
            {
                lblDialogue.Text = "Please enter the RST received before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                System.Media.SystemSounds.Beep.Play();
                return false;
            }

            if (txtEntryCQZone.TextLength == 0)
            {
                lblDialogue.Text = "Please enter the CQ zone received before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                System.Media.SystemSounds.Beep.Play();
                return false;
            }
            // Pads a single digit to two, so "5" becomes "05", matching the two-digit zone strings
            // in the section lookup table.
            if (txtEntryCQZone.TextLength == 1)
            {
                txtEntryCQZone.Text = "0" + txtEntryCQZone.Text;
            }

            if (txtEntryRSTS.TextLength == 0)
            {
                lblDialogue.Text = "Please enter the RST sent before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                System.Media.SystemSounds.Beep.Play();
                return false;
            }

            // These country comparisons are exact and case-sensitive. USA states are checked
            // through BandSectionStateLookup and Canadian provinces through CheckIfProvince. A
            // blank state is rejected for both countries.
            if (txtEntryCountryWorked.Text == "USA" || txtEntryCountryWorked.Text == "Canada")
            {
                if (txtEntryState.TextLength > 0)
                {
                    if (txtEntryCountryWorked.Text == "USA")
                    {
                        if (BandSectionStateLookup.CheckIfStateOrProvince(txtEntryState.Text, true) != 1)
                        {
                            lblDialogue.Text = "Please enter the state abbreviation as listed in the CQ WW RTTY rules.";
                            System.Media.SystemSounds.Beep.Play();
                            txtEntryState.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        if (CheckIfProvince(txtEntryState.Text) != 1)
                        {
                            lblDialogue.Text = "Please enter the province abbreviation as listed in the CQ WW RTTY rules.";
                            System.Media.SystemSounds.Beep.Play();
                            txtEntryState.Focus();
                            return false;
                        }
                    }
                }
                else
                {
                    lblDialogue.Text = "Please enter the state or province abbreviation as listed in the CQ WW RTTY rules.";
                    System.Media.SystemSounds.Beep.Play();
                    txtEntryState.Focus();
                    return false;
                }
            }
            else
            {
                // Clears any state that is left over for countries outside USA and Canada.
                txtEntryState.Text = "";
            }

            // Time and date are validated only in post-contest mode. The same four-digit reformat
            // used when leaving the time field is applied first.
            if (PostContestMode)
            {
                if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
                {
                    txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
                }
                if (!StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text))
                {
                    txtEntryTimeOn.Focus();
                    MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (!StringFunctions.CheckValidDateTime(txtEntryDate.Text))
                {
                    txtEntryDate.Focus();
                    MessageBox.Show(txtEntryDate.Text + " is an invalid date format.", "Invalid Date Format", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            //do another DupeCheck
            if (DupeCheckForm1TabFromCall() > 0)
            {
                // A duplicate found by the repeated dupe check blocks logging unless duplicates
                // are allowed.
                if (!MainWorker.AllowDuplicates)
                {
                    return false;
                }
            }
            // With TCP networking, logging is refused while the client reports no server
            // connection, so no entry is sent into a dead link.
            if (NetworkLogging.TCPNetworkLogging == true)
            {
                if (NBaC.ClientConnectionStatus() == false)
                {
                    MessageBox.Show("You are networking via TCP, however, you have lost connection to the server.  Please wait until you reestablish TCP connection to the server and try again.\r\n" +
                                    "\r\n" +
                                    "Alternatively, switch to file share networking.  Click File > Open, navigate to the shared log file and select it.\r\n" +
                                    "\r\n" +
                                    "For best results, All PCs on your network should either all be using file share networking or TCP networking.\r\n" +
                                    "\r\n" +
                                    "Please try again.", "TCP Server Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 1 when the text exactly matches one of the 14 abbreviations listed below, and 0
        /// otherwise. Matching is case-sensitive and does not trim, so "on" or "ON " returns 0.
        /// </summary>
        private byte CheckIfProvince(string qSection)
        {
            if (qSection == "NB")
            {
                return 1;
            }
            if (qSection == "NS")
            {
                return 1;
            }
            if (qSection == "QC")
            {
                return 1;
            }
            if (qSection == "ON")
            {
                return 1;
            }
            if (qSection == "MB")
            {
                return 1;
            }
            if (qSection == "SK")
            {
                return 1;
            }
            if (qSection == "AB")
            {
                return 1;
            }
            if (qSection == "BC")
            {
                return 1;
            }
            if (qSection == "NWT")
            {
                return 1;
            }
            if (qSection == "NF")
            {
                return 1;
            }
            if (qSection == "LB")
            {
                return 1;
            }
            if (qSection == "NU")
            {
                return 1;
            }
            if (qSection == "YT")
            {
                return 1;
            }
            if (qSection == "PEI")
            {
                return 1;
            }
            return 0;
        }
        //
        //--------------------------------------------------------------------------------
        private bool CheckClass()
        {
            // Requires at least two characters. The first must parse as a digit and the last must
            // not sort before "A" in a string comparison. "2A" passes; "A2" fails both tests,
            // because "2" sorts before "A".
            if (txtEntryClass.TextLength < 2)
            {
                System.Media.SystemSounds.Beep.Play();
                txtEntryClass.Focus();
                lblDialogue.Text = "Please type a valid class before pressing enter, such as 2A.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                return false;
            }

            int LeftCount = 0;
            // Only the first character is parsed, so "12A" is accepted because "1" is numeric.
            bool isNumeric = int.TryParse(txtEntryClass.Text.Substring(0, 1), out LeftCount);
            int AlphaCount = 0;

            // CompareTo returns -1, 0 or 1 here, so any value of 0 or more means the last
            // character sorts at or after "A".
            AlphaCount = txtEntryClass.Text.Substring(txtEntryClass.Text.Length - 1).CompareTo("A");
            if (AlphaCount > -1)
            {
                if (isNumeric)
                {
                    return true;
                }
            }
            System.Media.SystemSounds.Beep.Play();
            // A separate message is chosen for each failure combination: both parts wrong, letter
            // missing, or number missing.
            if (AlphaCount < 0 && isNumeric == false)
            {
                lblDialogue.Text = "Invalid class.  Please type a number followed by a letter, such as 2A.";
            }
            if (AlphaCount < 0)
            {
                if (isNumeric)
                {
                    lblDialogue.Text = "Invalid class.  Please type a letter after the number, such as 2A.";
                }
            }

            if (AlphaCount > -1 && isNumeric == false)
            {
                lblDialogue.Text = "Invalid class.  Please type a number before the letter, such as 2A.";
            }
            return false;
        }

        //--------------------------------------------------------------------------------
        private void SetToolTips()
        {
            // One ToolTip is created per section label found at load time, with the text from
            // LookupFullSectionName.
            System.Windows.Forms.ToolTip[] ToolTip1 = new System.Windows.Forms.ToolTip[MainWorker.SectionCounter];

            for (int n = 0; n < MainWorker.SectionCounter; n++)
            {
                ToolTip1[n] = new System.Windows.Forms.ToolTip();
                ToolTip1[n].SetToolTip(MainWorker.lblSecCtl[n], LookupFullSectionName(MainWorker.lblSecAbbr[n]));
            }
        }

        /// <summary>
        /// Wired to MouseMove, so it runs repeatedly while the pointer moves over a section label.
        /// The spot details are shown only when the label's colour marks it as a needed multiplier.
        /// </summary>
        private void SectionMouseHover(object sender, EventArgs e)
        {
            Label Lbl = (Label)sender;                                      //identify the control
            lblPossibleDuplicates.Text = LookupFullSectionName(Lbl.Text) + "   " + MainWorker.SectionContactTotals(Lbl.Text);  //populate the possible call signs label with the section name
            if (Lbl.ForeColor == Variables.MultiplierColorNeededSpot)
            {
                DisplaySpotOnMouseHover(Lbl.Text);   //if needed section, display spotter and spotting station if available
            }
        }

        private void SectionMouseClick(object sender, EventArgs e)
        {
            Label Lbl = (Label)sender;
            // The clicked label's text goes into the received exchange field, then the rig is
            // tuned to that section's last spot.
            txtEntrySpcNum.Text = Lbl.Text; //place the section name in the State/Prov/QTH field...
            txtEntrySpcNum.Focus();
            TuneToLastSpotAfterLblSectionClick(Lbl.Text);
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Fills index i with zone i+1 as a two-digit string, with abbreviation and name identical.
        /// Index 0 holds "01" and index 39 holds "40", so a tooltip or hover shows the zone number
        /// itself.
        /// </summary>
        private void PopulaterMasterSectionList()
        {
            //CQ Sections
            LookupSectionAbbreviation[00] = "01"; LookupSectionName[00] = "01";
            LookupSectionAbbreviation[01] = "02"; LookupSectionName[01] = "02";
            LookupSectionAbbreviation[02] = "03"; LookupSectionName[02] = "03";
                LookupSectionAbbreviation[03] = "04"; LookupSectionName[03] = "04";
                LookupSectionAbbreviation[04] = "05"; LookupSectionName[04] = "05";
                LookupSectionAbbreviation[05] = "06"; LookupSectionName[05] = "06";
                LookupSectionAbbreviation[06] = "07"; LookupSectionName[06] = "07";
                LookupSectionAbbreviation[07] = "08"; LookupSectionName[07] = "08";
                LookupSectionAbbreviation[08] = "09"; LookupSectionName[08] = "09";
                LookupSectionAbbreviation[09] = "10"; LookupSectionName[09] = "10";
                LookupSectionAbbreviation[10] = "11"; LookupSectionName[10] = "11";
                LookupSectionAbbreviation[11] = "12"; LookupSectionName[11] = "12";
                LookupSectionAbbreviation[12] = "13"; LookupSectionName[12] = "13";
                LookupSectionAbbreviation[13] = "14"; LookupSectionName[13] = "14";
                LookupSectionAbbreviation[14] = "15"; LookupSectionName[14] = "15";
                LookupSectionAbbreviation[15] = "16"; LookupSectionName[15] = "16";
                LookupSectionAbbreviation[16] = "17"; LookupSectionName[16] = "17";
                LookupSectionAbbreviation[17] = "18"; LookupSectionName[17] = "18";
                LookupSectionAbbreviation[18] = "19"; LookupSectionName[18] = "19";
                LookupSectionAbbreviation[19] = "20"; LookupSectionName[19] = "20";
                LookupSectionAbbreviation[20] = "21"; LookupSectionName[20] = "21";
                LookupSectionAbbreviation[21] = "22"; LookupSectionName[21] = "22";
                LookupSectionAbbreviation[22] = "23"; LookupSectionName[22] = "23";
                LookupSectionAbbreviation[23] = "24"; LookupSectionName[23] = "24";
                LookupSectionAbbreviation[24] = "25"; LookupSectionName[24] = "25";
                LookupSectionAbbreviation[25] = "26"; LookupSectionName[25] = "26";
                LookupSectionAbbreviation[26] = "27"; LookupSectionName[26] = "27";
                LookupSectionAbbreviation[27] = "28"; LookupSectionName[27] = "28";
                LookupSectionAbbreviation[28] = "29"; LookupSectionName[28] = "29";

                LookupSectionAbbreviation[29] = "30"; LookupSectionName[29] = "30";
            LookupSectionAbbreviation[30] = "31"; LookupSectionName[30] = "31";
                LookupSectionAbbreviation[31] = "32"; LookupSectionName[31] = "32";
                LookupSectionAbbreviation[32] = "33"; LookupSectionName[32] = "33";
                LookupSectionAbbreviation[33] = "34"; LookupSectionName[33] = "34";
                LookupSectionAbbreviation[34] = "35"; LookupSectionName[34] = "35";
                LookupSectionAbbreviation[35] = "36"; LookupSectionName[35] = "36";
                LookupSectionAbbreviation[36] = "37"; LookupSectionName[36] = "37";
                LookupSectionAbbreviation[37] = "38"; LookupSectionName[37] = "38";
                LookupSectionAbbreviation[38] = "39"; LookupSectionName[38] = "39";
            LookupSectionAbbreviation[39] = "40"; LookupSectionName[39] = "40";
        }

        /// <summary>
        /// A linear search over only the first SectionCounter entries. It returns the matching
        /// name, or an empty string when nothing matches or when SectionCounter is 0.
        /// </summary>
        private string LookupFullSectionName(string q)
        {
            int iCounter = 0;
            while (iCounter < MainWorker.SectionCounter)
            {
                if (LookupSectionAbbreviation[iCounter] == q)
                {
                    return LookupSectionName[iCounter];
                }
                iCounter++;
            }
            return "";
        }

        private void PreviousContactInfo(string call)
        {
            for (int n = QSOList.QSOlist.Count - 1; n > -1; n--) //starts with the last qso and continues throught they list until found
            {
                // The call must match exactly; the field is upper-cased in PreLogCheck but not
                // before this lookup runs.
                if (QSOList.QSOlist[n].fldCall == call)
                {
                    if (txtEntryNameR.TextLength == 0)
                    {
                        txtEntryNameR.Text = QSOList.QSOlist[n].fldNameR;
                    }

                    if (txtEntrySpcNum.TextLength == 0)
                    {
                        txtEntrySpcNum.Text = QSOList.QSOlist[n].fldSPCNum;
                    }

                    if (txtEntryState.TextLength == 0)
                    {
                        txtEntryState.Text = QSOList.QSOlist[n].fldState;
                    }

                    // Only the most recent matching contact is used. Each field is filled only if
                    // the operator left it blank.
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the clicked spot into a freshly cleared entry. Sub-item 1 supplies the call and
        /// sub-item 2 the frequency used for tuning, band and mode. Exceptions, for example from
        /// missing sub-items, are discarded.
        /// </summary>
        private void lvDXSpot_Click(object sender, EventArgs e)
        {
            try
            {
                ClearLocalAllEntryTextBoxes();
                txtEntryCall.Focus();
                lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
                // With nothing selected, the entry is left cleared and only the dialogue colour
                // changes.
                if (lvDXSpot.SelectedItems.Count > 0)
                {
                    txtEntryCall.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text;
                    txtEntryCall.SelectionLength = 0;
                    txtEntryCall.SelectionStart = txtEntryCall.TextLength;
                    lblDialogue.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text + ": " + lvDXSpot.SelectedItems[0].SubItems[3].Text + " on " + lvDXSpot.SelectedItems[0].SubItems[2].Text + "!";

                    double rigFreq = 0;
                    // If the frequency text does not parse, rigFreq stays 0. The rig is then not
                    // retuned and the frequency field is not filled, but band and mode are still
                    // derived from 0.
                    double.TryParse(lvDXSpot.SelectedItems[0].SubItems[2].Text, out rigFreq); //this doesn't work with the selection change event.  It has to be here.

                    //if rig is enabled, change the rig to the DXSpots frequency
                    //only change frequency if rig is enabled and connected
                    if (RigInterface.PollingRig && rigFreq > 0)
                    {
                        // The rig is retuned only while it is being polled.
                        RigInterface.ChangeFrequency(rigFreq, true, false);   //don't update telnet
                    }

                    string mode = "SSB";// default in case of a bad cast if it is CW or not
                    mode = RigInterface.DetermineMode(rigFreq, mode, false);     //get mode and format proper
                    // Any mode other than CW is reduced to SSB. For example, a frequency that
                    // resolves to RTTY-FSK is logged as SSB.
                    if (mode != "CW")
                    {
                        mode = "SSB";    //ensure that RTTY-FSK gets converted to SSB and only CW gets CW
                    }

                    Variables.currentBand = BandSectionStateLookup.BandFromFrequency(rigFreq.ToString());
                    // On the 160 band the derived mode is ignored and the operator's current mode
                    // is kept.
                    if (Variables.currentBand == "160")
                    {
                        mode = Variables.currentMode;        //retains the user current mode
                    }

                    // In an RTTY contest the global current mode is left unchanged; only the mode
                    // field of the entry shows the derived value.
                    if (Variables.ModeForThisContest != "RTTY")
                    {
                        Variables.currentMode = mode; //this has to go in after we are done processing DXSpot clicks
                    }

                    FormFunctions.SetTextToControl(this, txtEntryMode, mode, 0, true);
                    FormFunctions.SetTextToControl(this, txtEntryBand, Variables.currentBand, 0, true);
                    // Must run after the mode and band fields above are set.
                    CompletedBandMapClicking();     // place after mode and band is set

                    if (rigFreq > 0)
                    {
                        FormFunctions.SetTextToControl(this, txtEntryFrequency, rigFreq.ToString("N5"), 0, true);        // place after mode and band is set
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the main list right away with the new band filter, then returns focus to the
        /// call field.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)     //list only this band
        {
            MainWorker.ListCurrentBandOnly = checkBox1.Checked;
            MainWorker.ListCallsInMainList(this, listView1, -1);
            txtEntryCall.Focus();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // The file timer stays off while the input dialog and search run, and is re-enabled
            // afterwards even on cancel.
            fileTimer.Enabled = false;
            string s = "";
            System.Media.SystemSounds.Asterisk.Play();
            if (InputBox.Display("Call Sign Search", "Please enter any part of the call sign you are searching for such as the suffix, prefix or whole call.  All partial matches will be returned.", ref s) != System.Windows.Forms.DialogResult.Cancel)
            {
                // An empty search is ignored. Input is upper-cased and partial matches are listed
                // into the main list view.
                if (s.Length > 0)
                {
                    DupeCheck.ListPrevousContactsIncludingPartials(s.ToUpper(), listView1);
                }
            }
            fileTimer.Enabled = true;
            txtEntryCall.Focus();
        }

        private void listPreviousContactsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listPreviousContactsToolStripMenuItem.Checked == true)
            {
                listPreviousContactsToolStripMenuItem.Checked = false;
            }
            else
            {
                listPreviousContactsToolStripMenuItem.Checked = true;
            }
            // The toggled menu state is mirrored into the setting that txtEntryCall_Leave reads.
            Variables.ListPreviousMatchesOnCallTab = listPreviousContactsToolStripMenuItem.Checked;
        }

        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.telnetWorker.ShowDXSpottingForm();
        }

        /// <summary>
        /// A one-shot startup sequence. Each optional form is created with this form as Owner, so
        /// it stays above the main window and closes with it.
        /// </summary>
        private void tmrOnStartAfterLoad_Tick(object sender, EventArgs e) //ran once after load
        {
            System.Windows.Forms.Application.DoEvents();                //let everything draw that needs to
            // The timer is disabled before any dialog opens, so a later tick cannot rerun the
            // sequence while the splash is showing.
            tmrOnStartAfterLoad.Enabled = false;                        //only run once
            lblDialogue.Text = "";
            System.Windows.Forms.Application.DoEvents();                //let everything draw that needs to

            bool boolExitProgram = false;
            // When the stored status differs from the compared value, the splash dialog is shown
            // modally with the file timer paused. Abort exits the program; any other result saves
            // settings and resumes the timer.
            if (Variables.userPasswordStatus != "7.8")
            {
                fileTimer.Enabled = false;
                frmSplash frmSplashForm = new frmSplash();
                if (frmSplashForm.ShowDialog() != System.Windows.Forms.DialogResult.Abort)
                {
                    MainWorker.SaveSettings();
                    fileTimer.Enabled = true;
                }
                else
                {
                    // Application.Exit does not stop this handler, so the flag skips the rest of
                    // startup.
                    boolExitProgram = true;
                    System.Windows.Forms.Application.Exit();
                }
            }

            if (boolExitProgram == false)
            {
                MainWorker.telnetWorker.OpenTelnet();         //start the telnet client
                if (Variables.userShowSettingsFormOnStartup)
                {
                    System.Windows.Forms.Application.DoEvents();
                    ShowSetupForm();
                }

                //SCP Setup
                SuperCheckPartial.LoadSettings();               // get appropriate text file and other SCP variables into active memory
                // SCP settings are loaded first because they decide whether the file is opened and
                // whether a separate results form is shown.
                if (SuperCheckPartial.SCPEnabled)
                {
                    SuperCheckPartial.OpenSCPFile();                // OpenText the address file
                }
                if (SuperCheckPartial.SCPEnabled && SuperCheckPartial.showResultsOnSeperateForm)
                {
                    frmSCP frmSCPForm = new frmSCP(txtEntryCall);
                    frmSCPForm.Owner = this;
                    frmSCPForm.Show();
                    txtEntryCall.Focus();
                }
                // The SCP text box is laid over the possible-duplicates label at the same position
                // and size.
                rtbSuperCP.Location = lblPossibleDuplicates.Location;   //even if not using it, lets keep it out of the way
                rtbSuperCP.Size = lblPossibleDuplicates.Size;

                //launch bandmap on startup
                if (Variables.ShowBandMapOnStart && lvDXSpot.Visible)
                {
                    // The band map gets the entry fields it writes into; it is opened only when
                    // the spot list is visible.
                    frmBandMap frmBandMapForm = new frmBandMap(txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryNameR, txtEntryComments, txtEntryState, txtEntryCountyR);
                    frmBandMapForm.Owner = this;
                    frmBandMapForm.Show();
                    txtEntryCall.Focus();
                }

                //launch change frequency form on startup
                if (Variables.ShowFrequencyChangeFormOnStart)
                {
                    frmFrequencyChange frmFrequencyChangeForm = new frmFrequencyChange(txtEntryCall);
                    frmFrequencyChangeForm.Owner = this;
                    frmFrequencyChangeForm.Show();
                    txtEntryCall.Focus();
                }

                //launch cwmini on startup
                if (CW.ShowMiniOnStartup)         // determined by reading/screening defaults, then the appropriate form needs to be launched
                {
                    frmCWMini frmCWMiniForm = new frmCWMini(txtEntryCall, lblSmallDialogue);
                    frmCWMiniForm.Owner = this;
                    frmCWMiniForm.Show();
                    txtEntryCall.Focus();
                }

                //lanch separate DX spotting form on startup
                if (Variables.ShowSeparateDXFormOnStart && lvDXSpot.Visible)
                {
                    ShowSeparateDXForm();
                }

                //launch DXSpots Sumup on startup
                if (Variables.DisplayDXSpotsSumGraphOnStartUp)
                {
                    dXSpotsSummaryGraphToolStripMenuItem_Click(sender, e);
                    txtEntryCall.Focus();
                }

                lblDialogue.Text = "Ready to begin!\r\n\r\nPlease select your band from the menu options!";

                // Called last, after every optional form is open, with the labels the shared
                // worker updates.
                MainWorker.OnStartAfterLoad(this, lblDialogue, lblPossibleDuplicates, lblOperatingTime, lblBand, lblMode, lblRecentContacts, lblScore);
            }
        }
    }
}
