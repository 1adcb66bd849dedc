using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        // Op time in seconds, saved with the settings.
        public static int ContestSecondsElapsed = 0;

        public static void UpdateClocks(Label lblTimeRegular, Label lblAMPM, Label lblTimeUTC, Label lblDate)
        {
            DateTime now = DateTime.Now;
            lblTimeRegular.Text = now.ToString("h:mm:ss");
            lblAMPM.Text = now.Hour < 12 ? "AM" : "PM";
            lblTimeUTC.Text = now.ToUniversalTime().ToString("HH:mm");
            lblDate.Text = now.ToUniversalTime().ToString("yyyy/MM/dd");
        }

        // An answer that does not parse changes nothing.
        public static void UpdateOpTimeClockToRobotQuestion()
        {
            string answer = StringFunctions.FormatElapsedTime(new TimeSpan(0, 0, ContestSecondsElapsed));
            InputBox.Display("Operating Time", "Your operating time so far (HH:MM:SS or HH:MM)?", ref answer);
            Match m = Regex.Match(answer.Trim(), @"^(\d{1,4}):([0-5]\d)(:([0-5]\d))?$");
            if (m.Success)
            {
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
                "F1 - F12: CW mini window messages; F12 ends keyboard CW",
                "Enter or click on a spot: tune to it",
                "Zone label: hover shows its spot, click tunes",
                "Click a band: change to it",
                "Click a country list: copy the country",
                "Click op time: set it",
                "Click the dialogue: log the contact",
                "Click Recent Contacts: copy the last one",
                "Double click the title: maximise, restore"
            });
            new frmViewText(text, "Shortcut List", true) { Owner = form }.Show();
        }
    }
}
