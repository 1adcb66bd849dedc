/*
 * Static hub of the logger. It holds the settings store and the flags and counters the forms
 * share, and moves each option between the settings file and Variables. It also does work the main
 * form delegates, such as listing the log, checks before logging, clocks, scoring and spotting.
 * LoadSettings replaces the store and refills Variables, so it must run before any saved option is
 * read. SaveSettings copies Variables back and writes the file. Many methods read QSOList.QSOlist
 * with the newest contact taken from its end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's shared state and the work that Form1 hands on.
    /// </summary>
    public static class MainWorker
    {
        // Settings, column layout and the log live here: the user's application data folder.
        public static string userPathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalleDor");

        // Voice navigation .wav files, one a field (Call.wav, State.wav, ...).
        public static string userPathShared = Path.Combine(userPathSettings, "Voice");

        // Every option of the program, saved as one file. Windows write their own keys here.
        public static UserPreferencesGeneric Settings = new UserPreferencesGeneric();

        /// <summary>
        /// This is rebuilt from userPathSettings on every read, so changing that field moves where
        /// settings load and save.
        /// </summary>
        public static string SettingsFilePath
        {
            get { return Path.Combine(userPathSettings, "Settings.xml"); }
        }

        //section labels, filled by AssignLabelsAndEventsOnLoad
        public static string[] lblSecAbbr = new string[40];
        /// <summary>
        /// Runs parallel to lblSecAbbr: entry n is the label showing abbreviation n.
        /// ColorNeededSpotZones uses only the first SectionCounter entries, and 40 slots is the
        /// fixed capacity.
        /// </summary>
        public static Label[] lblSecCtl = new Label[40];
        public static int SectionCounter = 0;

        public static string GetSetting(string key, string defaultValue)
        {
            return Settings.GetUserPerferences(key, defaultValue);
        }

        /// <summary>
        /// Reads the stored text with an empty default and parses it. Text that is not a bool, such
        /// as an empty value or yes, gives defaultValue. bool.TryParse accepts True or false in any
        /// letter case.
        /// </summary>
        public static bool GetSetting(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Settings.GetUserPerferences(key, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Same pattern for integers. Colours pass through this overload as ARGB values; for
        /// example, Color.White is -1.
        /// </summary>
        public static int GetSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Settings.GetUserPerferences(key, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Convert.ToString writes a bool as True or False, the text that the bool overload of
        /// GetSetting parses back.
        /// </summary>
        public static void SetSetting(string key, object value)
        {
            Settings.UpdateUserPreferences(key, Convert.ToString(value));
        }

        /// <summary>
        /// Reads the settings file into Variables. Runs first in Form1's Load.
        /// </summary>
        public static void LoadSettings()
        {
            // A fresh store replaces the old one, so keys set before loading are dropped, not
            // merged.
            Settings = new UserPreferencesGeneric();
            Settings.LoadSettingsFile(SettingsFilePath);
            // Each option passes its current Variables value as the default that GetSetting falls
            // back on.
            Variables.userCall = GetSetting("userCall", Variables.userCall);
            Variables.userState = GetSetting("userState", Variables.userState);
            Variables.userCQZone = GetSetting("userCQZone", Variables.userCQZone);
            Variables.userCountry = GetSetting("userCountry", Variables.userCountry);
            Variables.userContinent = GetSetting("userContinent", Variables.userContinent);
            Variables.userShowSettingsFormOnStartup = GetSetting("userShowSettingsFormOnStartup", Variables.userShowSettingsFormOnStartup);
            Variables.currentBand = GetSetting("currentBand", Variables.currentBand);
            Variables.currentMode = GetSetting("currentMode", Variables.currentMode);
            Variables.FillFieldsWhenTabbingFromCall = GetSetting("FillFieldsWhenTabbingFromCall", Variables.FillFieldsWhenTabbingFromCall);
            Variables.ListPreviousMatchesOnCallTab = GetSetting("ListPreviousMatchesOnCallTab", Variables.ListPreviousMatchesOnCallTab);
            Variables.RSTDefaultCW = GetSetting("RSTDefaultCW", Variables.RSTDefaultCW);
            Variables.RSTDefaultPH = GetSetting("RSTDefaultPH", Variables.RSTDefaultPH);
            Variables.RSTDefaultDIG = GetSetting("RSTDefaultDIG", Variables.RSTDefaultDIG);
            Variables.RecordRST = GetSetting("RecordRST", Variables.RecordRST);
            Variables.LeapOverRSTFields = GetSetting("LeapOverRSTFields", Variables.LeapOverRSTFields);
            Variables.VoiceNavigationEnabled = GetSetting("VoiceNavigationEnabled", Variables.VoiceNavigationEnabled);
            Variables.BearingAsCompassPoint = GetSetting("BearingAsCompassPoint", Variables.BearingAsCompassPoint);
            Variables.userFormSize = GetSetting("userFormSize", Variables.userFormSize);
            Variables.DarkTheme = GetSetting("DarkTheme", Variables.DarkTheme);
            // Colours round-trip as ARGB integers, so FromArgb restores the alpha channel as well.
            Variables.TextBoxBackColor = Color.FromArgb(GetSetting("TextBoxBackColor", Variables.TextBoxBackColor.ToArgb()));
            Variables.ActiveTextBoxBackColor = Color.FromArgb(GetSetting("ActiveTextBoxBackColor", Variables.ActiveTextBoxBackColor.ToArgb()));
            Variables.ShowBandMapOnStart = GetSetting("ShowBandMapOnStart", Variables.ShowBandMapOnStart);
            Variables.ShowFrequencyChangeFormOnStart = GetSetting("ShowFrequencyChangeFormOnStart", Variables.ShowFrequencyChangeFormOnStart);
            Variables.ShowSeparateDXFormOnStart = GetSetting("ShowSeparateDXFormOnStart", Variables.ShowSeparateDXFormOnStart);
            Variables.DisplayDXSpotsSumGraphOnStartUp = GetSetting("DisplayDXSpotsSumGraphOnStartUp", Variables.DisplayDXSpotsSumGraphOnStartUp);
            // Op time has no Variables counterpart; a value that does not parse restarts it at 0.
            ContestSecondsElapsed = GetSetting("ContestSecondsElapsed", 0);
        }

        /// <summary>
        /// Uses the same keys as LoadSettings, with colours saved as ARGB integers. The file is
        /// written only after every value has been set.
        /// </summary>
        public static void SaveSettings()
        {
            SetSetting("userCall", Variables.userCall);
            SetSetting("userState", Variables.userState);
            SetSetting("userCQZone", Variables.userCQZone);
            SetSetting("userCountry", Variables.userCountry);
            SetSetting("userContinent", Variables.userContinent);
            SetSetting("userShowSettingsFormOnStartup", Variables.userShowSettingsFormOnStartup);
            SetSetting("currentBand", Variables.currentBand);
            SetSetting("currentMode", Variables.currentMode);
            SetSetting("FillFieldsWhenTabbingFromCall", Variables.FillFieldsWhenTabbingFromCall);
            SetSetting("ListPreviousMatchesOnCallTab", Variables.ListPreviousMatchesOnCallTab);
            SetSetting("RSTDefaultCW", Variables.RSTDefaultCW);
            SetSetting("RSTDefaultPH", Variables.RSTDefaultPH);
            SetSetting("RSTDefaultDIG", Variables.RSTDefaultDIG);
            SetSetting("RecordRST", Variables.RecordRST);
            SetSetting("LeapOverRSTFields", Variables.LeapOverRSTFields);
            SetSetting("VoiceNavigationEnabled", Variables.VoiceNavigationEnabled);
            SetSetting("BearingAsCompassPoint", Variables.BearingAsCompassPoint);
            SetSetting("userFormSize", Variables.userFormSize);
            SetSetting("DarkTheme", Variables.DarkTheme);
            SetSetting("TextBoxBackColor", Variables.TextBoxBackColor.ToArgb());
            SetSetting("ActiveTextBoxBackColor", Variables.ActiveTextBoxBackColor.ToArgb());
            SetSetting("ShowBandMapOnStart", Variables.ShowBandMapOnStart);
            SetSetting("ShowFrequencyChangeFormOnStart", Variables.ShowFrequencyChangeFormOnStart);
            SetSetting("ShowSeparateDXFormOnStart", Variables.ShowSeparateDXFormOnStart);
            SetSetting("DisplayDXSpotsSumGraphOnStartUp", Variables.DisplayDXSpotsSumGraphOnStartUp);
            SetSetting("ContestSecondsElapsed", ContestSecondsElapsed);
            Settings.SaveSettingsFile(SettingsFilePath);
        }

        /// <summary>
        /// Runs last in the start-up tick: shows band, mode, op time and the recent-contacts
        /// heading.
        /// </summary>
        public static void OnStartAfterLoad(Form form, Label lblDialogue, Label lblPossibleDuplicates, Label lblOperatingTime, Label lblBand, Label lblMode, Label lblRecentContacts, Label lblScore)
        {
            // An empty band shows No band; otherwise metres are appended, so 20 becomes 20 m.
            FormFunctions.SetTextToControl(form, lblBand, Variables.currentBand.Length > 0 ? Variables.currentBand + " m" : "No band", 0, true);
            FormFunctions.SetTextToControl(form, lblMode, Variables.currentMode, 0, true);
            // TimeSpan(0, 0, s) normalises the seconds; for example, 3725 seconds is 1 h 2 min 5
            // s.
            FormFunctions.SetTextToControl(form, lblOperatingTime, StringFunctions.FormatElapsedTime(new TimeSpan(0, 0, ContestSecondsElapsed)), 0, true);
            FormFunctions.SetTextToControl(form, lblRecentContacts, "Recent Contacts (" + QSOList.QSOlist.Count.ToString() + ")", 0, true);
            FormFunctions.SetTextToControl(form, lblPossibleDuplicates, "", 0, true);
        }

        /// <summary>
        /// Flags and counters shared with the forms. ListCallsInMainList sets NeedToList and
        /// ListingNow, TotalContactPoints subtracts DeductedPoints, and ListCallsInMainList reads
        /// ListCurrentBandOnly.
        /// </summary>
        public static double DeductedPoints = 0;
        public static int CCounter = 0;
        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static bool NeedToList = false;
        public static bool ListingNow = false;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        public static double TotalScore = 0;

        public static double TotalContactPoints
        {
            get
            {
                double points, total = 0;
                foreach (VariablesQSORecord qso in QSOList.QSOlist)
                {
                    // Points are stored as text, so a record whose points do not parse, such as an
                    // empty string, adds nothing.
                    if (double.TryParse(qso.fldPoints, out points)) total += points;
                }
                // Deductions come off the sum. For example, contacts worth 3, 2 and 1 with 1
                // deducted give 5.
                return total - DeductedPoints;
            }
        }

        /// <summary>
        /// Lists the log newest first: the last 20 or all, as the form's radio buttons say, and
        /// only the current band when ListCurrentBandOnly.
        /// </summary>
        public static void ListCallsInMainList(Form form, ListView listView, int index)
        {
            // ListingNow brackets the whole refresh. NeedToList is cleared at the start, so a
            // NeedToList set after this point stays set.
            ListingNow = true;
            NeedToList = false;
            // Enumerable.Reverse is lazy, so the band filter and Take below run only when
            // FillContactList enumerates the rows.
            IEnumerable<VariablesQSORecord> qsos = Enumerable.Reverse(QSOList.QSOlist);
            if (ListCurrentBandOnly)
            {
                // Filtering comes before Take, so Last 20 means the 20 newest contacts on this
                // band, not across all bands.
                qsos = qsos.Where(q => q.fldBand == Variables.currentBand);
            }
            // The radio button is looked up by name anywhere on the form. If it is missing or
            // unchecked, every matching contact is listed.
            Control[] last20 = form.Controls.Find("radioButtonLast20", true);
            if (last20.Length > 0 && ((RadioButton)last20[0]).Checked)
            {
                qsos = qsos.Take(20);
            }
            FillContactList(listView, qsos);
            Control[] heading = form.Controls.Find("lblRecentContacts", true);
            if (heading.Length > 0)
            {
                // The heading counts the whole log, not the rows shown.
                heading[0].Text = "Recent Contacts (" + QSOList.QSOlist.Count + ")";
            }
            ListingNow = false;
        }

        // One row a contact, in the columns of the main list.
        public static void FillContactList(ListView listView, IEnumerable<VariablesQSORecord> qsos)
        {
            // BeginUpdate and EndUpdate stop the list from redrawing after each added row.
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (VariablesQSORecord qso in qsos)
            {
                listView.Items.Add(new ListViewItem(ContactColumns(qso)));
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// This order is both the order of the list's columns and the order of the clipboard text.
        /// </summary>
        private static string[] ContactColumns(VariablesQSORecord q)
        {
            return new[] { q.fldCall, q.fldBand, q.fldMode, q.fldDateStr, q.fldTimeOnStr, q.fldRSTS, q.fldRSTR, q.fldCQZone, q.fldState, q.fldCountryWorked, q.fldPoints, q.fldComputerName };
        }

        public static void CopyLastContactToClipboard()
        {
            if (QSOList.QSOlist.Count > 0)
            {
                // Empty fields are dropped before joining, so the fields around an empty one are
                // separated by one space, not two.
                Clipboard.SetText(string.Join(" ", ContactColumns(QSOList.QSOlist[QSOList.QSOlist.Count - 1]).Where(s => s.Length > 0)));
            }
        }

        /// <summary>
        /// The serial is the log size, plus one for the contact about to be logged. With 7
        /// contacts, true gives 8 and false gives 7.
        /// </summary>
        public static string DetermineSerialNumberSent(bool next)
        {
            return (QSOList.QSOlist.Count + (next ? 1 : 0)).ToString();
        }

        // An unregistered copy logs at most 30 contacts, on every path.
        public static bool UnregisteredLimitReached
        {
            // With 30 contacts the check is already true, so the 31st is refused.
            get { return Variables.userPasswordStatus != "7.8" && QSOList.QSOlist.Count >= 30; }
        }

        /// <summary>
        /// The rules every entry path shares: a band must be chosen, and an unregistered copy
        /// logs at most 30 contacts.
        /// </summary>
        public static bool PreLogCheck(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates)
        {
            string refusal = "";
            // The band check comes first. With no band chosen, the limit message is not shown even
            // if the limit is reached.
            if (Variables.currentBand.Length == 0)
            {
                refusal = "Please select your band from the menu options before logging a contact!";
            }
            else if (UnregisteredLimitReached)
            {
                refusal = "This unregistered copy is limited to 30 contacts. Please register (File > Register) to log more.";
            }
            if (refusal.Length == 0)
            {
                return true;
            }
            // A refusal beeps and replaces the whole dialogue text instead of appending to it.
            System.Media.SystemSounds.Beep.Play();
            lblDialogue.Text = refusal;
            return false;
        }

        // Without the SCP window, its matches show here unless a dupe does.
        public static void CallTab(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            string text = lblPossibleDuplicates.Text;
            // The SCP: prefix is how an earlier result is recognised for replacement. Any other
            // text on the label is left as it is.
            if (SuperCheckPartial.SCPEnabled && !SuperCheckPartial.showResultsOnSeperateForm && (text == "" || text.StartsWith("SCP:")))
            {
                lblPossibleDuplicates.Text = "SCP: " + string.Join(" ", SuperCheckPartial.Matches(txtEntryCall.Text));
            }
        }

        public static void LabelBearingLongPath(Label lblFormBearing)
        {
            MiscellaneousFunctions.ToggleLongPath(lblFormBearing);
        }

        /// <summary>
        /// The zone's contacts on each band, e.g. "160: 0  80: 1  40: 0  20: 2  15: 0  10: 0".
        /// </summary>
        public static string SectionContactTotals(string zone)
        {
            // For each band in OtherMultiplierLists.Bands, this counts the log entries whose band
            // and CQ zone both match exactly. The whole log is scanned once per band.
            return string.Join("  ", OtherMultiplierLists.Bands.Select(b => b + ": " + QSOList.QSOlist.Count(q => q.fldBand == b && q.fldCQZone == zone)));
        }

        // Op time in seconds, saved with the settings.
        public static int ContestSecondsElapsed = 0;

        public static void UpdateClocks(Label lblTimeRegular, Label lblAMPM, Label lblTimeUTC, Label lblDate)
        {
            // One DateTime.Now reading feeds all four labels, so they agree to the second. For
            // example, 14:05:09 local shows 2:05:09 and PM.
            DateTime now = DateTime.Now;
            lblTimeRegular.Text = now.ToString("h:mm:ss");
            lblAMPM.Text = now.Hour < 12 ? "AM" : "PM";
            lblTimeUTC.Text = now.ToUniversalTime().ToString("HH:mm");
            // The last two labels use UTC. The / in the format is the culture's date separator,
            // not a fixed slash.
            lblDate.Text = now.ToUniversalTime().ToString("yyyy/MM/dd");
        }

        // An answer that does not parse changes nothing.
        public static void UpdateOpTimeClockToRobotQuestion()
        {
            // The current op time is the starting text, so after Cancel the answer is still that
            // formatted value.
            string answer = StringFunctions.FormatElapsedTime(new TimeSpan(0, 0, ContestSecondsElapsed));
            InputBox.Display("Operating Time", "Your operating time so far (HH:MM:SS or HH:MM)?", ref answer);
            // Hours take one to four digits and minutes 00 to 59. Seconds are optional and land in
            // group 4.
            Match m = Regex.Match(answer.Trim(), @"^(\d{1,4}):([0-5]\d)(:([0-5]\d))?$");
            if (m.Success)
            {
                // For example, 1:30 gives 5400 seconds and 2:05:09 gives 7509.
                ContestSecondsElapsed = int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 + (m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0);
            }
        }

        public static void DisplayShortcutListForm(Form form)
        {
            string text = string.Join("\r\n", new[]
            {
                "Enter: log the contact",
                "Space, Tab: next box (Shift+Tab: back)",
                "Esc: clear the boxes",
                "F1 - F3 in the CW window: CQ, exchange, TU",
                "Enter or click on a spot: tune to it",
                "Zone label: hover shows its spot, click tunes",
                "Click a band: change to it",
                "Click a country list: fill the Country box",
                "Click op time: set it",
                "Click the dialogue: log the contact",
                "Click Recent Contacts: copy the last one",
                "Double click the title: maximise, restore"
            });
            // The window is non-modal and owned by the main form, so it stays above it and closes
            // with it.
            new frmViewText(text, "Shortcut List", true) { Owner = form }.Show();
        }

        // Entering the RST box in CW sends the call and the exchange.
        public static void SecondFieldEntry(Form form, TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            // Nothing is sent in other modes or while the call box is empty.
            if (Variables.currentMode == "CW" && txtEntryCall.TextLength > 0)
            {
                CW.Send(CW.Message(2, txtEntryCall.Text), lblSmallDialogue);
            }
        }

        /// <summary>
        /// One shared cluster connection. SpotLast sends through it, and LastSpotInZone reads its
        /// Spots list.
        /// </summary>
        public static TelnetWorker telnetWorker = new TelnetWorker();

        // Sends the last contact to the cluster as "DX kHz call mode".
        public static void SpotLast(Label lblDialogue)
        {
            VariablesQSORecord q = QSOList.QSOlist.LastOrDefault();
            // Only the last contact is spotted. A missing, unparsable, zero or negative frequency
            // gives a message instead of sending.
            if (q == null || !double.TryParse(q.fldFrequency, out double mhz) || mhz <= 0)
            {
                lblDialogue.Text = "No contact with a frequency to spot.";
                return;
            }
            // Frequency is stored in MHz and sent in kHz with one decimal and an invariant dot, so
            // 14.08 becomes 14080.0.
            string line = "DX " + (mhz * 1000).ToString("0.0", CultureInfo.InvariantCulture) + " " + q.fldCall + " " + q.fldMode;
            lblDialogue.Text = telnetWorker.Send(line) ? "Spotted: " + line : "Not connected to a DX cluster.";
        }

        public static void ToggleSpotStationsOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item)
        {
            Toggle("Spot On Entry", lblDialogue, item);
        }

        public static void ToggleJumpToNextDXSpotOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item)
        {
            Toggle("Jump To Next Spot On Entry", lblDialogue, item);
        }

        private static void Toggle(string name, Label lblDialogue, ToolStripMenuItem item)
        {
            // The stored setting, not the item's current tick, decides the new state. The key is
            // the display name without spaces, such as SpotOnEntry. SaveSettings right after also
            // writes every option held in Variables.
            item.Checked = !GetSetting(name.Replace(" ", ""), false);
            SetSetting(name.Replace(" ", ""), item.Checked);
            SaveSettings();
            lblDialogue.Text = name + (item.Checked ? " is on." : " is off.");
        }

        // Zones spotted on this band and not worked on it get the needed-spot colour.
        public static void ColorNeededSpotZones()
        {
            // Sections returns the zones worked on the current band. A label is coloured only when
            // its zone is absent from that list and a spot for it exists on this band. Labels that
            // do not qualify keep whatever colour they already had.
            List<string> worked = OtherMultiplierLists.Sections(Variables.currentBand);
            for (int n = 0; n < SectionCounter; n++)
            {
                if (!worked.Contains(lblSecAbbr[n]) && LastSpotInZone(lblSecAbbr[n]) != null)
                {
                    lblSecCtl[n].ForeColor = Variables.MultiplierColorNeededSpot;
                }
            }
        }

        public static TelnetWorker.Spot LastSpotInZone(string zone)
        {
            // Takes the last match in the Spots list; null means there is no spot for this zone on
            // the current band.
            return telnetWorker.Spots.LastOrDefault(s => s.Zone == zone && s.Band == Variables.currentBand);
        }
    }
}
