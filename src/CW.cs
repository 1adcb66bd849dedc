using System.Windows.Forms;

namespace ZalleDor
{
    // CW keying: settings, messages, sending.
    public static class CW
    {
        public static bool RepeatOn = false;
        public static double RepeatDelay = 2;     //seconds from the end of one CQ to the next
        public static bool keyboardSending = false;

        // 0 keying off; 3 the Winkey keyer.
        public static int KeyingOption
        {
            get { return MainWorker.GetSetting("CWKeyingOption", 0); }
            set { MainWorker.SetSetting("CWKeyingOption", value); }
        }

        public static bool ShowMiniOnStartup
        {
            get { return MainWorker.GetSetting("CWShowMiniOnStartup", false); }
            set { MainWorker.SetSetting("CWShowMiniOnStartup", value); }
        }

        // Message 1 CQ, 2 exchange, 3 thanks, with the calls and zone filled in.
        public static string Message(int number, string call)
        {
            string[] defaults = { "CQ TEST {MYCALL} {MYCALL} TEST", "{CALL} 599 {ZONE}", "TU {MYCALL}" };
            return MainWorker.GetSetting("CWMessage" + number, defaults[number - 1])
                .Replace("{MYCALL}", Variables.userCall).Replace("{CALL}", call).Replace("{ZONE}", Variables.userCQZone);
        }

        // Hands the text to the keyer (speed in wpm) while keying is on, and shows it.
        public static void Send(string text, Label shownIn)
        {
            if (KeyingOption != 0)
            {
                StandInKeyer.Send(text, MainWorker.GetSetting("CWSpeed", 28));
                shownIn.Text = "CW: " + text;
                shownIn.Visible = true;
            }
        }
    }
}
