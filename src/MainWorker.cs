using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's shared state and the work that Form1 hands on. Each area of the program keeps
    /// its part in a MainWorker.Area.cs file.
    /// </summary>
    public static partial class MainWorker
    {
        // Settings, column layout and the log live here: the user's application data folder.
        public static string userPathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalleDor");

        // Voice navigation .wav files, one a field (Call.wav, State.wav, ...).
        public static string userPathShared = Path.Combine(userPathSettings, "Voice");

        // Every option of the program, saved as one file. Windows write their own keys here.
        public static UserPreferencesGeneric Settings = new UserPreferencesGeneric();

        public static string SettingsFilePath
        {
            get { return Path.Combine(userPathSettings, "Settings.xml"); }
        }

        //section labels, filled by AssignLabelsAndEventsOnLoad
        public static string[] lblSecAbbr = new string[40];
        public static Label[] lblSecCtl = new Label[40];
        public static int SectionCounter = 0;

        public static string GetSetting(string key, string defaultValue)
        {
            return Settings.GetUserPerferences(key, defaultValue);
        }

        public static bool GetSetting(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Settings.GetUserPerferences(key, ""), out value) ? value : defaultValue;
        }

        public static int GetSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Settings.GetUserPerferences(key, ""), out value) ? value : defaultValue;
        }

        public static void SetSetting(string key, object value)
        {
            Settings.UpdateUserPreferences(key, Convert.ToString(value));
        }

        /// <summary>
        /// Reads the settings file into Variables. Runs first in Form1's Load.
        /// </summary>
        public static void LoadSettings()
        {
            Settings = new UserPreferencesGeneric();
            Settings.LoadSettingsFile(SettingsFilePath);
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
            Variables.TextBoxBackColor = Color.FromArgb(GetSetting("TextBoxBackColor", Variables.TextBoxBackColor.ToArgb()));
            Variables.ActiveTextBoxBackColor = Color.FromArgb(GetSetting("ActiveTextBoxBackColor", Variables.ActiveTextBoxBackColor.ToArgb()));
            Variables.ShowBandMapOnStart = GetSetting("ShowBandMapOnStart", Variables.ShowBandMapOnStart);
            Variables.ShowFrequencyChangeFormOnStart = GetSetting("ShowFrequencyChangeFormOnStart", Variables.ShowFrequencyChangeFormOnStart);
            Variables.ShowSeparateDXFormOnStart = GetSetting("ShowSeparateDXFormOnStart", Variables.ShowSeparateDXFormOnStart);
            Variables.DisplayDXSpotsSumGraphOnStartUp = GetSetting("DisplayDXSpotsSumGraphOnStartUp", Variables.DisplayDXSpotsSumGraphOnStartUp);
            ContestSecondsElapsed = GetSetting("ContestSecondsElapsed", 0);
        }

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
            FormFunctions.SetTextToControl(form, lblBand, Variables.currentBand.Length > 0 ? Variables.currentBand + " m" : "No band", 0, true);
            FormFunctions.SetTextToControl(form, lblMode, Variables.currentMode, 0, true);
            FormFunctions.SetTextToControl(form, lblOperatingTime, StringFunctions.FormatElapsedTime(new TimeSpan(0, 0, ContestSecondsElapsed)), 0, true);
            FormFunctions.SetTextToControl(form, lblRecentContacts, "Recent Contacts (" + QSOList.QSOlist.Count.ToString() + ")", 0, true);
            FormFunctions.SetTextToControl(form, lblPossibleDuplicates, "", 0, true);
        }
    }
}
