/*
 * Covers the entry and logging side of the main log form. Form1_Load reads the settings and the
 * log, builds the views and starts the spot and network parts. As a call is typed, the lookup
 * fills in country data, and Enter or the log button runs LogTheContact. A contact goes either
 * straight into QSOList, the multipliers and the score, or, on a network client, to the server as
 * an XML frame. The server adds the contact and answers CHECK frames; a client whose counters
 * differ then fetches the whole log with SENDLOG and LOG. A file timer reloads the log when
 * another copy writes the same file, and ReloadLogViews rebuilds every view after any wholesale
 * reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;
using FENVIDEX_RTTY_Logger;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// This is true for the whole of Form1_Load.
        /// </summary>
        private bool LoadingForm1 = false;
        private bool NeedToSaveColumnOrder = false;
        private bool NeedToSaveColumnWidth = false;
        private bool TrackOperatingTime = false;
        /// <summary>
        /// Cleared when a contact is sent to the server. It is set again once a returned log
        /// contains LastEnteredCall.
        /// </summary>
        private bool TCPEntryVerified = true;
        /// <summary>
        /// Reset to 0 on every send to the server.
        /// </summary>
        private int TCPSecondsElapsedForVerification = 0;
        private string LastEnteredCall = "";
        private int SoftwareRegisterIterationCounter = 0;
        private bool PostContestMode = false;
        private string[] LookupSectionAbbreviation = new string[40];
        private string[] LookupSectionName = new string[40];

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. Settings load before the menu checks that read them, and the log
        /// loads before the section list and the views are built. The network starts last, so any
        /// frame that arrives finds the log and the views ready.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            LoadingForm1 = true;
            MainWorker.LoadSettings();
            fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
            recordRSTToolStripMenuItem.Checked = Variables.RecordRST;
            leapOverRSTFieldToolStripMenuItem.Checked = Variables.LeapOverRSTFields;
            // The option to leap over the RST fields is available only while RST is recorded.
            leapOverRSTFieldToolStripMenuItem.Enabled = Variables.RecordRST;
            qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = MainWorker.GetSetting("QSOsHrRateThisPCOnly", false);
            QSOList.LoadLog();
            PopulaterMasterSectionList();
            AssignLabelsAndEventsOnLoad();
            SetToolTips();
            SetToolTipsStatic();
            PopulateExchangeLabels();
            LoadColumnOrder();
            LoadColumnWidth();
            AssignColors();
            ReloadLogViews();
            ColorDXLabelHeadersForCurrentBand();
            txtEntryBand.Text = Variables.currentBand;
            // Checks only the band item whose text equals the stored band.
            foreach (ToolStripMenuItem item in bandToolStripMenuItem.DropDownItems) item.Checked = item.Text == Variables.currentBand;
            UpdateTitleBar();
            StartDXSpots();
            StartNetwork();
            LoadingForm1 = false;
        }

        /// <summary>
        /// Rebuilds multipliers, zone colours, score and the recent-contacts list from the log.
        /// </summary>
        private void ReloadLogViews()
        {
            // Run after every wholesale change to QSOList.QSOlist, such as a load, a file reload
            // or a log received from the server. AddContactToLog only updates the views for a
            // single contact.
            UpdateMultiplierListsOnLoad();
            ColorSectionsWorkedOnLoad();
            UpdateScoreLabels();
            MainWorker.ListCallsInMainList(this, listView1, -1);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseForm1Routine();
        }

        /// <summary>
        /// Enter logs, Esc clears and Space moves to the next field (except in the comments box).
        /// A key acted on is cleared, so the box's own handler lets it pass.
        /// </summary>
        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            // '\r' is the character Enter produces in KeyPress.
            if (key == '\r')
            {
                LogTheContact();
            }
            else if (key == (char)Keys.Escape)
            {
                EscReset();
            }
            else if (key == ' ' && sender != txtEntryComments)
            {
                SelectNextControl((Control)sender, true, true, false, true);
            }
            else
            {
                // Any other key goes back untouched, so the box types it as usual.
                return;
            }
            e.KeyChar = '\0';
            e.Handled = true;
        }

        private void txtEntryCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            // This runs after the generic handler, so it sees '\0' for Enter, Esc and Space.
            StringFunctions.CapitalForce(e);
        }

        private void btnLogContact_Click(object sender, EventArgs e)
        {
            LogTheContact();
        }

        // Both radio buttons fire; only the one turned on relists.
        private void radioButtonList_CheckedChanged(object sender, EventArgs e)
        {
            // Sender is assumed to be a RadioButton. The cast throws if another control is wired
            // to this handler.
            if (((RadioButton)sender).Checked)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
        }

        private void LogTheContact()
        {
            // Running the tick first means PreLogCheck judges the contact against the other copy's
            // latest contacts.
            fileTimer_Tick(this, EventArgs.Empty);      // file share: another copy's new contacts first
            if (!PreLogCheck())
            {
                return;
            }
            // Post-contest mode keeps the typed date and time. Otherwise the contact is stamped
            // with the current year/month/day and 24-hour hours:minutes.
            if (!PostContestMode)
            {
                DateTime now = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted();
                txtEntryDate.Text = now.ToString("yyyy/MM/dd");
                txtEntryTimeOn.Text = now.ToString("HH:mm");
            }
            // This must run before the record is built, so that txtEntryPoints already holds the
            // contact's points.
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

            // The record is built before the boxes are cleared, because clearing empties them.
            // Band, mode and frequency carry over to the next contact.
            ClearLocalAllEntryTextBoxes();
            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                // Nothing is logged locally here. The contact appears on this copy only when the
                // server's LOG frame comes back.
                SendContactToServer(qso);       //the server logs it and sends the log back
            }
            else
            {
                AddContactToLog(qso);
                AfterContactLoggedDX(qso);
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
        }

        // Adds the contact to this copy's log, its multipliers and score, and tells the clients.
        private void AddContactToLog(VariablesQSORecord qso)
        {
            // The server also takes this path for each ADD frame from a client.
            QSOList.AddContact(qso);
            UpdateMultiplierListsSingle(qso);
            ColorSectionsWorkedSingle(qso.fldCQZone);
            UpdateScoreLabels();
            // Telling the clients last means their CHECK comparison sees the count that includes
            // the new contact.
            TellTCPClientsAboutFileChange();
        }

        // Clears and brings back the recent contacts in place of a find or previous-contacts list.
        private void EscReset()
        {
            ClearLocalAllEntryTextBoxes();
            MainWorker.ListCallsInMainList(this, listView1, -1);
        }

        private void ClearLocalAllEntryTextBoxes()
        {
            // Only direct children of the form are visited, so an entry box inside a container
            // keeps its text.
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
            // Uses the current band, not the contact's band. For example, with W1AW logged on 20
            // and 40 and the current band 20, the count is 1.
            int count = QSOList.QSOlist.FindAll(q => q.fldCall == call && q.fldBand == Variables.currentBand).Count;
            lblPossibleDuplicates.Text = "";
            if (count > 0)
            {
                lblDialogue.Text = "Dupe! " + call + " is already in the log on " + Variables.currentBand + " m.";
                lblPossibleDuplicates.Text = "Dupe: " + call + " (" + count + ")";
            }
            return count;
        }

        // The zone the lookup filled; a typed zone stays.
        private string lookupFilledZone = "";

        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            // The part before the first slash is kept. "W1AW/P" looks up "W1AW", but "VE3/W1AW"
            // looks up "VE3".
            string call = txtEntryCall.Text.ToUpper().Split('/')[0];
            CountryEntity c = CountryList.Lookup(call) ?? new CountryEntity();
            // The prefix runs through the last digit, so "W1AW" gives "W1". A call with no digit
            // gives "", because LastIndexOfAny returns -1 and Substring(0, 0) is empty.
            txtEntryPrefix.Text = c.Name == "" ? "" : call.Substring(0, call.LastIndexOfAny("0123456789".ToCharArray()) + 1);
            txtEntryCountryWorked.Text = c.Name;
            txtEntryContinent.Text = c.Continent;
            txtEntryITUz.Text = c.ITUZone;
            // Suppose the lookup fills "05" and the user types "04". Later changes to the call
            // keep "04". Emptying the box lets the lookup fill it again.
            if (txtEntryCQZone.TextLength == 0 || txtEntryCQZone.Text == lookupFilledZone)
            {
                txtEntryCQZone.Text = lookupFilledZone = c.CQZone;
            }
            // Bearing and distance come from the typed state and the looked-up country name.
            MiscellaneousFunctions.StateAndSectionLatLong(txtEntryState.Text, c.Name, lblFormBearing, lblFormMiles);
        }

        // The shared Click handler of mnuBand160 to mnuBand10: the item's text is its band.
        private void mnuBand_Click(object sender, EventArgs e)
        {
            // The band is stored before the actions run, because every one of them reads
            // Variables.currentBand.
            Variables.currentBand = ((ToolStripMenuItem)sender).Text;
            mnuBandChangeActions();
        }

        /// <summary>
        /// Shows Variables.currentBand everywhere it is shown, recolours for it and keeps it in
        /// the settings.
        /// </summary>
        private void mnuBandChangeActions()
        {
            string band = Variables.currentBand;
            // Uses the cross-thread helpers, so these updates also work when the method is called
            // away from the UI thread.
            FormFunctions.SetTextToControl(this, txtEntryBand, band, 0, true);
            FormFunctions.SetTextToControl(this, lblBand, band + " m", 0, true);
            foreach (ToolStripMenuItem item in new[] { mnuBand160, mnuBand80, mnuBand40, mnuBand20, mnuBand15, mnuBand10 })
            {
                // Only the matching item is checked. SetMenuItemSafe unchecks its mnuBand
                // siblings, so one band stays checked.
                if (item.Text == band) FormFunctions.SetMenuItemSafe(this, item, true);
            }
            ColorDXLabelHeadersForCurrentBand();
            CheckForNewLabelDisplay();
            CheckForNewLabelStateDisplay();
            CheckForNew2LabelDisplay();
            ColorSectionsWorkedOnLoad();
            MainWorker.ColorNeededSpotZones();
            MainWorker.telnetWorker.RefreshSpotWindows();
            // The main list is redrawn only when it is filtered to the current band.
            if (MainWorker.ListCurrentBandOnly) MainWorker.ListCallsInMainList(this, listView1, -1);
            MainWorker.SaveSettings();
        }

        private void UpdateTitleBar()
        {
            // For call K1ABC the title reads "CQ WW DX RTTY Contest Log - K1ABC". " -
            // Unregistered" is appended whenever the status string differs from the value compared
            // here.
            this.Text = "CQ WW DX RTTY Contest Log" + (Variables.userCall.Length > 0 ? " - " + Variables.userCall : "") + (Variables.userPasswordStatus != "7.8" ? " - Unregistered" : "");
        }

        private void CloseForm1Routine()
        {
            // The setting is stored before SaveSettings, so the save includes it. Column order and
            // widths are saved only when marked as changed.
            MainWorker.SetSetting("QSOsHrRateThisPCOnly", qSOsHrRateThisPCOnlyToolStripMenuItem.Checked);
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
            // The labels and the title are redone only when the setup dialog returns OK.
            if (new frmSetup().ShowDialog(this) == DialogResult.OK)
            {
                PopulateExchangeLabels();
                UpdateTitleBar();
            }
        }

        // CQ; tmrWinkeyStatus waits for the keyer to go idle, then starts LooptimerDelay.
        internal void StartCQRepeat()
        {
            CW.Send(CW.Message(1, ""), lblSmallDialogue);
            tmrWinkeyStatus.Enabled = true;
        }

        // The frequency window tuned the radio: show band, mode and frequency.
        internal void RigTuned(double mhz)
        {
            mnuBandChangeActions();
            lblMode.Text = txtEntryMode.Text = Variables.currentMode;
            // "N5" shows five decimals, so 14.08 becomes "14.08000" under the current culture's
            // separators.
            txtEntryFrequency.Text = mhz.ToString("N5");
        }

        private void LooptimerDelay_Tick(object sender, EventArgs e)
        {
            // The timer is turned off first, so it fires once per CQ. RepeatOn is read at the
            // tick, so turning repeat off stops the loop after the CQ in progress.
            LooptimerDelay.Enabled = false;
            if (CW.RepeatOn)
            {
                StartCQRepeat();
            }
        }

        // After a spot has set band and mode.
        private void CompletedBandMapClicking()
        {
            mnuBandChangeActions();
            txtEntryCall.Focus();
        }

        private void StartDXSpots()
        {
            MainWorker.telnetWorker.lvDXSpot = lvDXSpot;
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = MainWorker.GetSetting("SpotOnEntry", false);
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = MainWorker.GetSetting("JumpToNextSpotOnEntry", false);
        }

        private void AfterContactLoggedDX(VariablesQSORecord qso)
        {
            if (MainWorker.GetSetting("JumpToNextSpotOnEntry", false))
            {
                // The next spot up the band, else the lowest.
                double.TryParse(qso.fldFrequency, out double mhz);
                // Spots at or below the logged frequency get 1000 added to their sort key. At
                // 14.080, spots at 14.070, 14.090 and 14.100 sort as 1014.070, 14.090 and 14.100,
                // so 14.090 is next. When nothing lies above, the order wraps to the lowest spot.
                // The call just logged is skipped.
                TelnetWorker.Spot next = MainWorker.telnetWorker.Spots.Where(s => s.Band == Variables.currentBand && s.Call != qso.fldCall).OrderBy(s => s.MHz <= mhz ? s.MHz + 1000 : s.MHz).FirstOrDefault();
                if (next != null) SelectSpot(next);
            }
            if (MainWorker.GetSetting("SpotOnEntry", false)) MainWorker.SpotLast(lblDialogue);
        }

        // Loads a spot as a click on its lvDXSpot row does.
        internal void SelectSpot(TelnetWorker.Spot spot)
        {
            // Rows are matched by Tag reference, and the click handler then reads the selection
            // this loop leaves.
            foreach (ListViewItem item in lvDXSpot.Items) item.Selected = item.Tag == spot;
            lvDXSpot_Click(lvDXSpot, EventArgs.Empty);
        }

        private void ShowSeparateDXForm()
        {
            new frmDXSpots(this) { Owner = this }.Show();
        }

        private void DisplaySpotOnMouseHover(string zone)
        {
            TelnetWorker.Spot s = MainWorker.LastSpotInZone(zone);
            // Appended to the duplicates label, so the spot shows beneath any dupe text.
            if (s != null) lblPossibleDuplicates.Text += "\r\nSpot: " + s.Call + " " + s.MHz.ToString("N5") + " " + s.Comment;
        }

        private void TuneToLastSpotAfterLblSectionClick(string zone)
        {
            TelnetWorker.Spot s = MainWorker.LastSpotInZone(zone);
            if (s != null) SelectSpot(s);
        }

        private NetworkBandAndChat NBaC = new NetworkBandAndChat();
        private static readonly XmlSerializer contactSerializer = new XmlSerializer(typeof(VariablesQSORecord));
        private static readonly XmlSerializer logSerializer = new XmlSerializer(typeof(List<VariablesQSORecord>));

        // File share: another copy that uses the same log folder wrote the log, so it is read again.
        private void fileTimer_Tick(object sender, EventArgs e)
        {
            // Nothing happens when the file is missing or its write time equals
            // QSOList.LastFileWriteUtc.
            if (!File.Exists(QSOList.LogFilePath) || File.GetLastWriteTimeUtc(QSOList.LogFilePath) == QSOList.LastFileWriteUtc) return;
            // Holds the current list, so it can be restored if the load throws partway through.
            List<VariablesQSORecord> before = QSOList.QSOlist;
            try
            {
                QSOList.LoadLog();
            }
            catch
            {
                // Half written: the next tick reads it again.
                QSOList.QSOlist = before;
                return;
            }
            // The views are rebuilt only after a successful load.
            ReloadLogViews();
        }

        private void StartNetwork()
        {
            NetworkLogging.LoadSettings();
            NBaC.Owner = this;
            // The handler is attached before either start, so no frame arrives without it.
            NBaC.FrameReceived = NetworkFrameReceived;
            FormClosed += (s, e) => NBaC.Stop();
            // Without network logging, NBaC is configured but never started.
            if (!NetworkLogging.TCPNetworkLogging) return;
            try
            {
                if (NetworkLogging.TCPNetworkClient)
                    NBaC.StartClient(NetworkLogging.TCPServerHost, NetworkLogging.TCPServerPort);
                else
                    NBaC.StartServer(NetworkLogging.TCPServerPort);
            }
            catch (SocketException ex)
            {
                MessageBox.Show("The TCP server cannot listen on port " + NetworkLogging.TCPServerPort + ": " + ex.Message, "TCP Network Logging", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void SendContactToServer(VariablesQSORecord qso)
        {
            // The contact is serialized to XML with the same serializer the server uses to read it
            // back.
            StringWriter data = new StringWriter();
            contactSerializer.Serialize(data, qso);
            NBaC.SendFromClientToServer(NetworkFrame("ADD", data.ToString()));
            // The verification counter and flag restart for this contact, and the call is
            // remembered so the returned LOG can confirm it.
            TCPSecondsElapsedForVerification = 0;
            TCPEntryVerified = false;
            LastEnteredCall = qso.fldCall;
        }

        private static string NetworkFrame(string transaction, string data)
        {
            // An ADD frame reads
            // "<BOR><NTWK><FROM>name</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>...</XMLDATA><EOR>".
            // The data goes in as it is.
            return "<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>";
        }

        private static string FrameField(string frame, string tag)
        {
            int start = frame.IndexOf("<" + tag + ">");
            int end = frame.IndexOf("</" + tag + ">");
            // For "<A>xy</A>" and tag "A", start is 0 and end is 5. Substring(3, 5 - 0 - 1 - 2)
            // gives "xy". If either tag is missing, the result is "". Both searches find the first
            // occurrence.
            return start < 0 || end < 0 ? "" : frame.Substring(start + tag.Length + 2, end - start - tag.Length - 2);
        }

        private void NetworkFrameReceived(string frame, TcpClient from)
        {
            string transaction = FrameField(frame, "TRANSACTION");
            string data = FrameField(frame, "XMLDATA");
            // This copy is the server: it answers clients' frames.
            if (!NetworkLogging.TCPNetworkClient)
            {
                // ADD frames are dropped once the unregistered limit is reached.
                if (transaction == "ADD" && !MainWorker.UnregisteredLimitReached)
                {
                    VariablesQSORecord qso = (VariablesQSORecord)contactSerializer.Deserialize(new StringReader(data));
                    AddContactToLog(qso);
                    MainWorker.NeedToList = true;
                }
                else if (transaction == "SENDLOG")
                {
                    StringWriter log = new StringWriter();
                    logSerializer.Serialize(log, QSOList.QSOlist);
                    // ReplyTo routes the reply to the requesting client. It is cleared after each
                    // frame so later sends go to every client.
                    NBaC.ReplyTo = from;
                    NBaC.SendFromServerToClients(NetworkFrame("LOG", log.ToString()));
                }
                else if (frame.StartsWith("<BOR><NTWK><CHECK>"))
                {
                    NBaC.ReplyTo = from;
                    TellTCPClientsAboutFileChange();
                }
                NBaC.ReplyTo = null;
            }
            else if (transaction == "CHECK" && (FrameField(data, "COUNT") != MainWorker.CCounter.ToString() || FrameField(data, "LAST") != MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString()))
            {
                NBaC.SendFromClientToServer(NetworkFrame("SENDLOG", ""));
            }
            else if (transaction == "LOG")
            {
                // The server's log replaces this client's copy.
                QSOList.QSOlist = (List<VariablesQSORecord>)logSerializer.Deserialize(new StringReader(data));
                // Saved at once, so the local file matches the server's log.
                QSOList.SaveLog();
                // Takes the primary key of the last record, or 0 for an empty log.
                MainWorker.LastLoadedPrimaryKeyNumberIncrement = QSOList.QSOlist.Count > 0 ? QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPrimaryKey : 0;
                ReloadLogViews();
                MainWorker.NeedToList = true;
                // Verification succeeds only if the call last sent is found in the returned log.
                if (QSOList.QSOlist.Exists(q => q.fldCall == LastEnteredCall)) TCPEntryVerified = true;
            }
        }
    }
}
