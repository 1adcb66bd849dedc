/*
 * Handles the main logging form's menu clicks, key presses and focus changes, keeps the list
 * view's column layout across sessions, and rebuilds the per-band multiplier displays. Column
 * order and width changes only raise flags while the form is not loading. SaveColumnOrder and
 * SaveColumnWidth each write one XML settings file keyed by column header text, and the matching
 * Load methods read it back. Most entry boxes send KeyPress through
 * ThisFormTxtEntryKeypressGeneric, and some then add capitalisation, digit filtering or lookups,
 * while a shared Enter/Leave pair swaps back colours and can play a voice clip. Modal dialogs are
 * opened with fileTimer stopped and restart it when they close. Multiplier lists are either
 * rebuilt in full from QSOList.QSOlist or extended one contact at a time, and the six band list
 * boxes and count labels are updated to match.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        #region Events
        //Events
        private void fillFieldsWhenTabbingFromCallToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            // Flips the setting and then mirrors it into the menu item's check mark, so the tick
            // always shows the value now in effect.
            if (Variables.FillFieldsWhenTabbingFromCall == true)
            {
                Variables.FillFieldsWhenTabbingFromCall = false;
            }
            else
            {
                Variables.FillFieldsWhenTabbingFromCall = true;
            }

            this.fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
        }

        /// <summary>
        /// Prefills the entry row. Band and mode come from Variables, both RST boxes get the mode
        /// family's default, and the date and time-on are stamped in UTC. Existing RST text is
        /// overwritten, unlike txtEntryRSTR_Enter, which only fills empty boxes.
        /// </summary>
        private void FillFieldsWhenTabbingFromCallField()
        {
            // While rig polling is on, the band and mode boxes are left as they are.
            if (RigInterface.PollingRig == false)
            {
                this.txtEntryBand.Text = Variables.currentBand;
                this.txtEntryMode.Text = Variables.currentMode;
            }

            // The mode family's default report, as the RST Enter handlers give.
            string rst = RigInterface.PH_CWorDig(Variables.currentMode) == "CW" ? Variables.RSTDefaultCW : RigInterface.PH_CWorDig(Variables.currentMode) == "PH" ? Variables.RSTDefaultPH : Variables.RSTDefaultDIG;
            // Any family other than CW or PH gets the digital default here, so the nested choice
            // above never leaves the boxes empty. txtEntryRSTR_Enter, by contrast, writes nothing
            // for a family outside CW, PH and DIG.
            this.txtEntryRSTR.Text = rst;
            this.txtEntryRSTS.Text = rst;

            DateTime thisTime = DateTime.UtcNow;
            // In a custom format string the '/' is the current culture's date separator, not a
            // literal slash, so the text follows the machine's culture settings. Time-on is copied
            // from the UTC clock label, not from thisTime.
            this.txtEntryDate.Text = thisTime.ToString("yyyy/MM/dd");
            this.txtEntryTimeOn.Text = lblTimeUTC.Text;
        }

        /// <summary>
        /// Only sets a flag. ColumnReordered is raised before the move takes effect (its arguments
        /// can still cancel it), so the new DisplayIndex values are read later by SaveColumnOrder.
        /// Reorders made while LoadingForm1 is true are not flagged, so restoring a layout during
        /// load does not schedule a save.
        /// </summary>
        private void listView1_ColumnReordered(System.Object sender, ColumnReorderedEventArgs e)
        {
            if (LoadingForm1 == false)
            {
                //doSave 
                NeedToSaveColumnOrder = true;
            }
        }


        /// <summary>
        /// Writes each column's display position under its header text to MainListColumnOrder.xml
        /// in the user settings folder. Keys are header texts, so two columns with the same header
        /// would share one key.
        /// </summary>
        private void SaveColumnOrder()
        {
            UserPreferencesGeneric thisPref = new UserPreferencesGeneric();
            int x;
            for (x = 0; x <= this.listView1.Columns.Count - 1; x++)
            {
                // DisplayIndex is the column's on-screen position, which can differ from x, its
                // index in the Columns collection.
                thisPref.UpdateUserPreferences(this.listView1.Columns[x].Text, this.listView1.Columns[x].DisplayIndex.ToString());
            }
            thisPref.SaveSettingsFile(MainWorker.userPathSettings + @"\MainListColumnOrder.xml");
        }


        /// <summary>
        /// Restores DisplayIndex per column from the file SaveColumnOrder writes. A missing file
        /// leaves the order unchanged. A column with no entry, a blank value or a non-integer value
        /// keeps its current position.
        /// </summary>
        private void LoadColumnOrder()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnOrder.xml"))
            {
                UserPreferencesGeneric thisPref = new UserPreferencesGeneric();
                thisPref.LoadSettingsFile(MainWorker.userPathSettings + @"\MainListColumnOrder.xml");

                for (var x = 0; x <= this.listView1.Columns.Count - 1; x++)
                {
                    // The empty default means "no entry", which the Length check below treats the
                    // same as a blank stored value.
                    string thisPreference = thisPref.GetUserPerferences(this.listView1.Columns[x].Text, "");
                    if (thisPreference.Length > 0)
                    {
                        int thisInt = 0;
                        if (int.TryParse(thisPreference, out thisInt))
                        {
                            // Each assignment shifts the other columns' display positions, so the
                            // final layout depends on the whole stored set being applied in turn.
                            this.listView1.Columns[x].DisplayIndex = thisInt;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Like the reorder handler, this only marks the widths as changed outside form loading;
        /// SaveColumnWidth does the write.
        /// </summary>
        private void listView1_ColumnWidthChanged(System.Object sender, ColumnWidthChangedEventArgs e)
        {
            if (LoadingForm1 == false)
            {
                //doSave 
                NeedToSaveColumnWidth = true;
            }
        }

        /// <summary>
        /// Stores each column's width scaled to a 1920-pixel-wide form. referenceWidth divided by
        /// currentPercentage reduces to 1920 / form width, so the screen's working-area width
        /// cancels out. Example: a 200-pixel column on a 960-pixel form is saved as 200 * 1920 /
        /// 960 = 400. Nothing is saved while minimized, because the form's Width then no longer
        /// matches the list's layout and would skew the ratio.
        /// </summary>
        private void SaveColumnWidth()
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                UserPreferencesGeneric thisPref = new UserPreferencesGeneric();
                Int32 x;

                double referenceWidth = 1920f / Screen.PrimaryScreen.WorkingArea.Width;
                double currentPercentage = (float)this.Width / Screen.PrimaryScreen.WorkingArea.Width;
                for (x = 0; x <= this.listView1.Columns.Count - 1; x++)
                {
                    // Math.Round with 0 digits rounds a .5 midpoint to the even neighbour. The
                    // result is stored as a string under the column's header text.
                    thisPref.UpdateUserPreferences(this.listView1.Columns[x].Text, Math.Round(this.listView1.Columns[x].Width / currentPercentage * referenceWidth, 0).ToString());
                }
                thisPref.SaveSettingsFile(MainWorker.userPathSettings + @"\MainListColumnWidth.xml");
            }
        }

        /// <summary>
        /// Reverses SaveColumnWidth for the form's current size. Continuing the example above, a
        /// stored 400 on a 1200-pixel form gives 400 * 1200 / 1920 = 250. A missing file, an empty
        /// entry or an unparsable entry leaves that column's width untouched.
        /// </summary>
        private void LoadColumnWidth()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnWidth.xml"))
            {
                UserPreferencesGeneric thisPref = new UserPreferencesGeneric();
                thisPref.LoadSettingsFile(MainWorker.userPathSettings + @"\MainListColumnWidth.xml");

                for (var x = 0; x <= this.listView1.Columns.Count - 1; x++)
                {
                    string thisPreference = thisPref.GetUserPerferences(this.listView1.Columns[x].Text, "");
                    if (thisPreference.Length > 0)
                    {
                        int thisInt = 0;
                        if (int.TryParse(thisPreference, out thisInt))
                        {
                            // SaveColumnWidth stores width * 1920 / form width; this undoes it
                            // for the form's current width.
                            this.listView1.Columns[x].Width = (int)Math.Round(thisInt * this.Width / 1920.0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared Enter handler. It highlights the focused box with ActiveTextBoxBackColor and,
        /// when voice navigation is on, plays a clip from the shared user folder. Level 1 plays
        /// Call.wav, and only when the call box is entered. Level 2 plays a clip named after the
        /// box, if that file exists. SoundPlayer.Play returns at once and plays in the background,
        /// so typing is not held up.
        /// </summary>
        private void TextEntryGenericEnterEvent(System.Object sender, EventArgs e)
        {
            TextBox thisTextBox = (TextBox)sender;
            if (thisTextBox.BackColor != Variables.ActiveTextBoxBackColor)
            {
                thisTextBox.BackColor = Variables.ActiveTextBoxBackColor;
            }

            //Hear the voice navigation for the control. 
            if (Variables.VoiceNavigationEnabled > 0)
            {
                System.Media.SoundPlayer thisPlayer = new System.Media.SoundPlayer();
                if (Variables.VoiceNavigationEnabled == 1)
                {
                    //We play the CALL.WAV file, if it exists, anytime we leave the call. 
                    if (thisTextBox.Name == "txtEntryCall")
                    {
                        // At level 1 no clip plays for any other box, and the baseFile computed
                        // below is not used.
                        if (ApplicationPath.FileExists(MainWorker.userPathShared + @"\Call.wav") == true)
                        {
                            thisPlayer.SoundLocation = MainWorker.userPathShared + @"\Call.wav";
                            thisPlayer.Play();
                        }
                    }
                }
                //The base file name is the name of the control that we are changing too.  
                string baseFile = thisTextBox.Name.Substring(8);
                if (Variables.VoiceNavigationEnabled == 2)
                {
                    if (ApplicationPath.FileExists(MainWorker.userPathShared + @"\" + baseFile + ".wav") == true)
                    {
                        thisPlayer.SoundLocation = MainWorker.userPathShared + @"\" + baseFile + ".wav";
                        thisPlayer.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Shared Leave handler that restores the normal TextBoxBackColor after the Enter handler's
        /// highlight.
        /// </summary>
        private void TextEntryGenericLeaveEvent(System.Object sender, EventArgs e)
        {
            TextBox thisTextBox = (TextBox)sender;
            if (thisTextBox.BackColor != Variables.TextBoxBackColor)
            {
                thisTextBox.BackColor = Variables.TextBoxBackColor;
            }
        }

        //KeyPress Routines In Main Form 

        private void txtEntryAge_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            // Most entry boxes only forward to ThisFormTxtEntryKeypressGeneric. The handlers below
            // that add CapitalForce, NumberForce or a lookup run it after the generic routine, so
            // they see the key as that routine left it.
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryARCI_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryBand_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCheck_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryComments_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryContinent_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCountyR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// For USA and Canada contacts, a letter typed in the zone box starts the state field
        /// instead. After CapitalForce has handled it, the letter becomes the state box's whole
        /// text, the caret goes to its end, the key is swallowed and focus moves to the state box.
        /// For other countries every key stays in this box.
        /// </summary>
        private void txtEntryCQZone_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);

            if (txtEntryCountryWorked.Text == "USA" || txtEntryCountryWorked.Text == "Canada")
            {
                // Backspace, Enter and an already-cleared key (0) must pass through, or
                // editing and submitting the zone would jump to the state field.
                if (e.KeyChar != (char)Keys.Back && e.KeyChar != '\r' && e.KeyChar != 0)
                {
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                    {
                        // Replaces any existing state text with this one letter rather than
                        // appending to it.
                        this.txtEntryState.Text = e.KeyChar.ToString();
                        this.txtEntryState.SelectionLength = 0;
                        this.txtEntryState.SelectionStart = this.txtEntryState.TextLength;
                        // Setting KeyChar to 0 as well as Handled keeps the digit filter below
                        // from acting on this key, since that check skips 0.
                        e.KeyChar = '\0';
                        e.Handled = true;
                        this.txtEntryState.Focus();
                    }
                }
            }

            // Enter, Backspace, space and an already-cleared key bypass the digit filter, so they
            // pass through as typed.
            if (e.KeyChar != '\r' && e.KeyChar != (char)Keys.Back && e.KeyChar != ' ' && e.KeyChar != 0)
            {
                StringFunctions.NumberForce(e, true, false);
            }
        }

        private void txtEntryFists_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryFrequency_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryGrid_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIARUzone_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIOTA_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryITUz_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);
        }

        private void txtEntryLightHouse_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryMode_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryNameR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            // Capitalises only at caret position 0. If the caret is moved back to the start,
            // whatever is typed there is capitalised too.
            if (((System.Windows.Forms.TextBox)sender).SelectionStart == 0)
            {
                StringFunctions.CapitalForce(e);
            }
        }

        private void txtEntryOther1_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther2_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther3_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther4_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther5_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther6_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther7_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther8_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPoints_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPower_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            // Unlike the zone box, this box sends every key to NumberForce with no exemptions for
            // Enter, Backspace or space.
            StringFunctions.NumberForce(e, false, false);
        }

        private void txtEntryPrecedence_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPrefix_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPropMode_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLConfByR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLConfByS_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLS_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQTHGroup_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryRSTR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);
        }

        private void txtEntryRSTS_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);
        }

        private void txtEntrySatName_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySerialNoR_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySPC_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySpcNum_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
            // The first three caret positions go through CapitalForce. From the fourth position
            // on, each key is handed to InStringKeyPressLookup together with the unique country
            // names and counters.
            if (((TextBox)sender).SelectionStart < 3)
            {
                StringFunctions.CapitalForce(e);
            }
            else
            {
                StringFunctions.InStringKeyPressLookup(e, txtEntrySpcNum, CountryList.countryNameUnique, CountryList.countryCounterUnique);
            }


        }

        private void txtEntry1010_TextChanged(System.Object sender, EventArgs e)
        {
        }

        private void txtEntry1010_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

        }

        private void txtEntryState_TextChanged(System.Object sender, EventArgs e)
        {
            // Runs on every text change, including programmatic writes such as the zone box's
            // redirect. It refreshes the state label and recomputes the bearing and distance
            // labels from the state and country.
            CheckForNewLabelStateDisplay();
            MiscellaneousFunctions.StateAndSectionLatLong(txtEntryState.Text, txtEntryCountryWorked.Text, lblFormBearing, lblFormMiles);
        }

        private void txtEntryState_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            // Here CapitalForce runs before the generic routine, the reverse of the other
            // handlers, so the generic routine sees the key after CapitalForce.
            StringFunctions.CapitalForce(e);
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryTimeOff_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCategory_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        //Voice Navigation

        private void voiceNavigationToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            // fileTimer is stopped while the modal dialog is open and restarted when it closes,
            // since ShowDialog blocks until then.
            fileTimer.Enabled = false;
            frmVoiceNavigation voiceForm = new frmVoiceNavigation();
            voiceForm.ShowDialog();
            fileTimer.Enabled = true;
        }

        private void statisticsToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            // Same stop-and-restart of fileTimer around a modal dialog as the voice navigation
            // item.
            fileTimer.Enabled = false;

            frmStatistics statForm = new frmStatistics();
            statForm.ShowDialog();

            fileTimer.Enabled = true;
        }

        private void frequencyPrivilegesToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            // Modeless window, so unlike the modal dialogs the timer keeps running, and each click
            // opens a new instance.
            frmFrequencyPrivileges frequencyPrivilegesForm = new frmFrequencyPrivileges();
            frequencyPrivilegesForm.Show();
        }

        private void txtEntryCountryWorked_TextChanged(System.Object sender, EventArgs e)
        {
            // Only USA, Canada or an empty country leave the state box usable. Any other country
            // clears the state through CheckAndClearStateField and then disables the box. This
            // matches the zone handler, which only redirects letters to the state field for USA
            // and Canada.
            if (txtEntryCountryWorked.Text == "USA" || txtEntryCountryWorked.Text == "Canada" || txtEntryCountryWorked.Text == "")
            {
                txtEntryState.Enabled = true;
            }
            else
            {
                CheckAndClearStateField();
                txtEntryState.Enabled = false;
            }

            CheckForNewLabelDisplay();
        }

        private void countryListToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            // A new modeless window on every click, so repeated clicks open several.
            frmCountryList countryForm = new frmCountryList();
            countryForm.Show();
        }

        private void graphToolStripMenuItem1_Click(System.Object sender, EventArgs e)
        {
            frmGraph graphForm = new frmGraph();
            graphForm.Show();
        }

        private void mapToolStripMenuItem1_Click(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts registration attempts in this session. The counter rises on every use of the menu
        /// item. If the status still differs from "7.8" once the counter passes 2, the program
        /// closes. Reaching "7.8" resets the counter.
        /// </summary>
        private void registerToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            fileTimer.Enabled = false;
            SoftwareRegisterIterationCounter += 1;
            // Any other status opens the registration splash at once. The "7.8" status first shows
            // an "already registered" warning whose default button is No.
            if (Variables.userPasswordStatus != "7.8")
            {
                frmSplash newSplash = new frmSplash();
                newSplash.ShowDialog();
                // The title bar is refreshed after the splash closes, so it shows whatever status
                // the splash left.
                UpdateTitleBar();
            }
            else
            {
                Int32 response = (Int32)MessageBox.Show("This software is already registered.  If you would like to update the software for a new callsign, please click Yes.  Otherwise, click No." + "\r\n\r\n" + "Proceeding will temporarily place this program in an unregistered status until you enter your new callsign and a new, valid password for the callsign you wish to register!" + "\r\n\r\n" + "Please be sure you have already received a NEW password for the callsign you wish to register from us before continuing.  Otherwise, you will revert to the 30 contact limit." + "\r\n\r\n" + "Only click Yes if you are sure you wish to proceed!", "Software Already Registered!", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);

                if (response == (int)DialogResult.Yes)
                {
                    frmSplash newSplash = new frmSplash();
                    newSplash.ShowDialog();
                    UpdateTitleBar();
                }
            }

            // Non-short-circuit & evaluates both sides; with these plain comparisons the outcome
            // equals &&. Example: after the second failed try the counter is 2 and the program
            // keeps running; the third try makes it 3 and the program exits.
            if (SoftwareRegisterIterationCounter > 2 & Variables.userPasswordStatus != "7.8")
            {
                MessageBox.Show("There were too many invalid attempts.  Please restart this program to try again.", "Please Resart to Try Again", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                CloseForm1Routine();
                this.Dispose();
                Application.Exit();
            }

            if (Variables.userPasswordStatus == "7.8")
            {
                // Clearing the count after a successful registration gives a later re-registration
                // its own three attempts.
                SoftwareRegisterIterationCounter = 0;
            }
            fileTimer.Enabled = true;

        }




        #endregion
        private void menuStrip1_ItemClicked(System.Object sender, ToolStripItemClickedEventArgs e)
        {

        }

        #region Other

        private void txtEntryClass_Leave(System.Object sender, EventArgs e)
        {
            // CheckClass runs only when something has been typed; leaving the class box empty
            // skips it.
            if (txtEntryClass.TextLength > 0)
            {
                CheckClass();
            }
        }


        private void listView1_SelectedIndexChanged(System.Object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Toggles operating-time tracking. Stopping appends the date and time-on of the last
        /// contact in QSOList.QSOlist to the dialogue label, and the Count check means an empty log
        /// adds nothing. Starting clears that label. Either way, focus returns to the call field.
        /// </summary>
        private void btnOpTime_Click(System.Object sender, EventArgs e)
        {
            if (TrackOperatingTime == true)
            {
                TrackOperatingTime = false;
                btnOpTime.Text = "Start tracking op time";
                if (QSOList.QSOlist.Count > 0)
                {
                    // Appends rather than replaces, so text already in the label stays ahead of
                    // the last-QSO note.
                    lblDialogue.Text = lblDialogue.Text + "Last QSO Logged:\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + "\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr;

                }

            }
            else
            {
                TrackOperatingTime = true;
                btnOpTime.Text = "Stop tracking op time";
                lblDialogue.Text = "";

            }
            txtEntryCall.Focus();
        }

        private void aboutToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {

            MiscellaneousFunctions.DisplayHelpAbout();

        }

        private void veiwOnlineHelpToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            DialogResult response = MessageBox.Show("If you are just getting started with FENVIDEX's CQ WW DX RTTY Contest Log and you need additional help, you'll find the online help resources useful, but please don’t begin there!" + "\r\n\r\n" + "First, please enter some test contacts, try some of the settings and see what happens." + "\r\n\r\n" + "After using FENVIDEX's CQ WW DX RTTY Contest Log for just a few minutes, I hope that you will find the basic features very easy and intuitive." + "\r\n\r\n" + "The best way to learn is by experience.  Once you get the feel of the software, you'll likely find that you won't need any additional help at all!" + "\r\n\r\n" + "To enter a contact, just type the data in the appropriate fields and press enter." + "\r\n\r\n" + "You can move from one field to the next by pressing space bar or tab." + "\r\n\r\n" + "To edit or delete a contact, just click on it and then click the appropriate command button that appears." + "\r\n\r\n" + "To clear all the fields at once, press Esc." + "\r\n\r\n" + "After the contest, to submit your entry, just click File > Write Cabrillo (Contest Submittal) from the menu options, complete the form that appears and e-mail the file that is created." + "\r\n\r\n" + "After experimenting, to clear your test data and start a new contest, click File > New." + "\r\n\r\n" + "If you would like to proceed to the online help page now for lots more details, please click Yes.", "Proceed To Online Help?  Much of what you need to know is right here!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The help page is opened through the shell only on Yes; No just closes the message.
            if (response == DialogResult.Yes)
            {
                Process.Start("http://www.contestlogger.example/help");
            }
        }

        /// <summary>
        /// Rebuilds all multiplier lists from the whole log. DeductedPoints is reset to 0, the
        /// lists are cleared, every stored contact is passed to AddToList, and then the six band
        /// list boxes and their labels are refreshed.
        /// </summary>
        private void UpdateMultiplierListsOnLoad()
        {
            MainWorker.DeductedPoints = 0;
            OtherMultiplierLists.ClearMultiplierLists();

            int x;
            for (x = 0; x <= QSOList.QSOlist.Count - 1; x++)
            {
                // A contact adds its country and CQ zone when both are filled in, as when it is logged.
                if (QSOList.QSOlist[x].fldCountryWorked != null && QSOList.QSOlist[x].fldCQZone != null)
                {
                    if (QSOList.QSOlist[x].fldCountryWorked.Length > 0 && QSOList.QSOlist[x].fldCQZone.Length > 0)
                    {
                        OtherMultiplierLists.AddToList(QSOList.QSOlist[x].fldBand, QSOList.QSOlist[x].fldCountryWorked, QSOList.QSOlist[x].fldCQZone);
                    }
                }
                // fldState is read without a null check here, unlike the country and zone above, so
                // every stored contact must have a non-null state.
                if (QSOList.QSOlist[x].fldState.Length > 0)
                {
                    // The AK and HI state codes are not added as state multipliers; every other
                    // non-empty state is added with an empty zone.
                    if (QSOList.QSOlist[x].fldState != "AK" && QSOList.QSOlist[x].fldState != "HI")
                    {
                        OtherMultiplierLists.AddToList(QSOList.QSOlist[x].fldBand, QSOList.QSOlist[x].fldState, "");
                    }
                }
            }

            // Only 160, 80, 40, 20, 15 and 10 have a list box and label. Contacts on any other
            // band are passed to AddToList, but no box or label is refreshed for them here.
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked160, "160");
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked80, "80");
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked40, "40");
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked20, "20");
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked15, "15");
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked10, "10");

            // Each label reads "band = entries in the list box / count of that band's
            // OtherMultipliersSections list". For example, 12 box entries and 9 sections on 40
            // give "40 = 12 / 9".
            FormFunctions.SetTextToControl(this, lbl160, "160 = " + lstCountryWorked160.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections160.Count.ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lbl80, "80 = " + lstCountryWorked80.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections80.Count.ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lbl40, "40 = " + lstCountryWorked40.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections40.Count.ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lbl20, "20 = " + lstCountryWorked20.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections20.Count.ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lbl15, "15 = " + lstCountryWorked15.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections15.Count.ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lbl10, "10 = " + lstCountryWorked10.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections10.Count.ToString(), 0, true);


        }

        /// <summary>
        /// Adds one new contact to the multiplier lists, touching only that contact's band box and
        /// label. Unlike the full rebuild, a state is added only when the contact also has a
        /// non-empty country and CQ zone. A band outside the six listed adds nothing.
        /// </summary>
        private void UpdateMultiplierListsSingle(VariablesQSORecord qso)
        {
            if (qso.fldCountryWorked != null && qso.fldCountryWorked.Length > 0 && qso.fldCQZone != null && qso.fldCQZone.Length > 0)
            {
                // The contact is filed under its own band, whichever band is selected.
                if (qso.fldBand == "160")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked160, qso.fldCQZone);
                    // fldState is read without a null check, so the contact needs a non-null
                    // state; an empty string is fine.
                    if (qso.fldState.Length > 0)
                    {
                        if (qso.fldState != "AK" && qso.fldState != "HI")
                        {
                            OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked160, "");
                        }
                    }
                    // The label is rewritten after the AddSingleToList calls, so the box count
                    // read here reflects them.
                    FormFunctions.SetTextToControl(this, lbl160, "160 = " + lstCountryWorked160.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections160.Count.ToString(), 0, true);
                }
                if (qso.fldBand == "80")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked80, qso.fldCQZone);
                    if (qso.fldState.Length > 0)
                    {
                        if (qso.fldState != "AK" && qso.fldState != "HI")
                        {
                            OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked80, "");
                        }
                    }
                    FormFunctions.SetTextToControl(this, lbl80, "80 = " + lstCountryWorked80.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections80.Count.ToString(), 0, true);
                }
                if (qso.fldBand == "40")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked40, qso.fldCQZone);
                    if (qso.fldState.Length > 0)
                    {
                        if (qso.fldState != "AK" && qso.fldState != "HI")
                        {
                            OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked40, "");
                        }
                    }
                    FormFunctions.SetTextToControl(this, lbl40, "40 = " + lstCountryWorked40.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections40.Count.ToString(), 0, true);
                }
                if (qso.fldBand == "20")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked20, qso.fldCQZone);
                    if (qso.fldState.Length > 0)
                    {
                        if (qso.fldState != "AK" && qso.fldState != "HI")
                        {
                            OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked20, "");
                        }
                    }
                    FormFunctions.SetTextToControl(this, lbl20, "20 = " + lstCountryWorked20.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections20.Count.ToString(), 0, true);
                }
                if (qso.fldBand == "15")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked15, qso.fldCQZone);
                    // Same AK/HI exclusion as the bands above, written as a single condition.
                    if (qso.fldState.Length > 0 && qso.fldState != "AK" && qso.fldState != "HI")
                    {
                        OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked15, "");
                    }
                    FormFunctions.SetTextToControl(this, lbl15, "15 = " + lstCountryWorked15.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections15.Count.ToString(), 0, true);
                }
                if (qso.fldBand == "10")
                {
                    OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldCountryWorked, this, lstCountryWorked10, qso.fldCQZone);
                    if (qso.fldState.Length > 0 && qso.fldState != "AK" && qso.fldState != "HI")
                    {
                        OtherMultiplierLists.AddSingleToList(qso.fldBand, qso.fldState, this, lstCountryWorked10, "");
                    }
                    FormFunctions.SetTextToControl(this, lbl10, "10 = " + lstCountryWorked10.Items.Count.ToString() + " / " + OtherMultiplierLists.OtherMultipliersSections10.Count.ToString(), 0, true);
                }
            }


        }

        /// <summary>
        /// Asks for a new CW default with the current one prefilled. An empty answer keeps the old
        /// default; anything else is stored as typed. The timer is paused around the prompt, as for
        /// the modal dialogs.
        /// </summary>
        private void cWToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            string thisValue = Variables.RSTDefaultCW;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("CW RST Default?", "Please enter the RST default you would like to use for CW.", ref thisValue);
            if (thisValue.Length > 0)
            {
                Variables.RSTDefaultCW = thisValue;
            }

            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Same prompt pattern for the phone default: an empty answer keeps the old value.
        /// </summary>
        private void phoneToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            string thisValue = Variables.RSTDefaultPH;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("Phone RS Default?", "Please enter the RS default you would like to use for Phone.", ref thisValue);
            if (thisValue.Length > 0)
            {
                Variables.RSTDefaultPH = thisValue;
            }

            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Same prompt pattern for the digital default: an empty answer keeps the old value.
        /// </summary>
        private void digitalToolStripMenuItem_Click(System.Object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            string thisValue = Variables.RSTDefaultDIG;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("Digital RST Default?", "Please enter the RST default you would like to use for Digital.", ref thisValue);
            if (thisValue.Length > 0)
            {
                Variables.RSTDefaultDIG = thisValue;
            }

            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Runs when the received-RST box gains focus. It first calls SecondFieldEntry with the
        /// call box and dialogue labels, then decides whether to skip the box. With RecordRST off
        /// it always tabs on. With LeapOverRSTFields on, it tabs on if the box already has text, or
        /// fills the default first if the box was empty. The sent-RST box is filled at the end
        /// whenever that point is reached.
        /// </summary>
        private void txtEntryRSTR_Enter(System.Object sender, EventArgs e)
        {
            MainWorker.SecondFieldEntry(this, txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);

            if (Variables.RecordRST == false)
            {
                // SendKeys queues a Tab to the active window, moving focus to the next tab stop.
                // The return leaves both RST boxes untouched.
                SendKeys.Send("{tab}");
                return;
            }

            //This is true if the person has to position the cursor themselves.
            if (txtEntryRSTR.Text.Length > 0 && Variables.LeapOverRSTFields == true)
            {
                SendKeys.Send("{tab}");
                return;
            }

            // A mode family other than CW, PH or DIG matches none of the three checks and leaves
            // the box empty.
            if (txtEntryRSTR.Text.Length == 0)
            {
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultCW;
                }

                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultPH;
                }

                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultDIG;
                }

                //This is true when we don't need to position the cursor.
                if (Variables.LeapOverRSTFields == true)
                {
                    // Unlike the earlier Tab sends, this one does not return, so the sent-RST box
                    // below is still filled; the queued Tab takes effect after the handler
                    // finishes.
                    SendKeys.Send("{tab}");
                }
            }

            // Filled only when empty, so a sent report typed earlier is kept.
            if (txtEntryRSTS.TextLength == 0)
            {
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultCW;
                }

                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultPH;
                }

                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                }
            }
        }

    }
}
