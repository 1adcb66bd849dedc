using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// CW keying: the keyer's settings, the messages and sending them.
    /// </summary>
    public static class CW
    {
        public static bool RepeatOn = false;
        public static bool keyboardSending = false;

        // 0 keying off; 3 the Winkey keyer.
        public static int KeyingOption
        {
            get { return MainWorker.GetSetting("CWKeyingOption", 0); }
            set { MainWorker.SetSetting("CWKeyingOption", value); }
        }

        public static int Speed
        {
            get { return MainWorker.GetSetting("CWSpeed", 28); }
            set { MainWorker.SetSetting("CWSpeed", value); }
        }

        // Seconds between the end of one CQ and the next.
        public static double RepeatDelay
        {
            get { return double.Parse(MainWorker.GetSetting("CWRepeatDelay", "2"), CultureInfo.InvariantCulture); }
            set { MainWorker.SetSetting("CWRepeatDelay", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public static bool ShowMiniOnStartup
        {
            get { return MainWorker.GetSetting("CWShowMiniOnStartup", false); }
            set { MainWorker.SetSetting("CWShowMiniOnStartup", value); }
        }

        private static readonly string[] MessageKeys = { "CWMessageCQ", "CWMessageExchange", "CWMessageThanks" };
        private static readonly string[] MessageDefaults = { "CQ TEST {MYCALL} {MYCALL} TEST", "{CALL} 599 {ZONE}", "TU {MYCALL}" };

        // Message 1 CQ, 2 exchange, 3 thanks, with the calls and the zone filled in.
        public static string Message(int number, string call)
        {
            return MainWorker.GetSetting(MessageKeys[number - 1], MessageDefaults[number - 1])
                .Replace("{MYCALL}", Variables.userCall).Replace("{CALL}", call).Replace("{ZONE}", Variables.userCQZone);
        }

        // Hands the text to the keyer while keying is on, and shows it in the label when one is given.
        public static void Send(string text, Label shownIn = null)
        {
            if (KeyingOption == 0)
            {
                return;
            }
            Winkey.Send(text.Trim(), Speed);
            if (shownIn != null)
            {
                shownIn.Text = "CW: " + text.Trim();
                shownIn.Visible = true;
            }
        }
    }
}
