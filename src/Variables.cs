using System.Drawing;

namespace ZalleDor
{
    /// <summary>
    /// The program's options and the user's station data. MainWorker.LoadSettings reads them and
    /// MainWorker.SaveSettings writes them.
    /// </summary>
    public static class Variables
    {
        public static string userPasswordStatus = "";          //"7.8" means registered; nothing here sets it

        //station
        public static string userCall = "";
        public static string userState = "";
        public static string userCQZone = "";
        public static string userCountry = "";
        public static string userContinent = "";
        public static bool userShowSettingsFormOnStartup = true;

        //contest
        public static string ModeForThisContest = "RTTY";
        /// <summary>
        /// frmBandMap shows only the spots whose Band equals this; frmFrequencyChange sets it only
        /// for a frequency on a band.
        /// </summary>
        public static string currentBand = "";
        /// <summary>
        /// frmFrequencyChange sets this from the band plan to CW, RTTY or SSB, and keeps it off the
        /// plan.
        /// </summary>
        public static string currentMode = "RTTY";

        //entry options
        public static bool FillFieldsWhenTabbingFromCall = true;
        public static bool ListPreviousMatchesOnCallTab = true;
        /// <summary>
        /// The default RST for each mode class from PH_CWorDig; phone reports have no tone digit,
        /// hence two digits.
        /// </summary>
        public static string RSTDefaultCW = "599";
        public static string RSTDefaultPH = "59";
        public static string RSTDefaultDIG = "599";
        public static bool RecordRST = true;
        public static bool LeapOverRSTFields = false;
        public static int VoiceNavigationEnabled = 0;         //0 off, 1 call field only, 2 every field
        public static bool BearingAsCompassPoint = false;

        //look
        public static int userFormSize = 0;
        public static bool DarkTheme = false;
        public static Color TextBoxBackColor = Color.White;
        public static Color ActiveTextBoxBackColor = Color.LightYellow;
        /// <summary>
        /// Colour for spots still needed as a multiplier.
        /// </summary>
        public static Color MultiplierColorNeededSpot = Color.Red;

        //windows to show on start
        public static bool ShowBandMapOnStart = false;
        /// <summary>
        /// The checkboxes in the matching windows set these and save them.
        /// </summary>
        public static bool ShowFrequencyChangeFormOnStart = false;
        public static bool ShowSeparateDXFormOnStart = false;
        public static bool DisplayDXSpotsSumGraphOnStartUp = false;
    }
}
