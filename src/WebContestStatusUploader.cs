using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Posts the score to a score site every few minutes when the operator turns it on
    /// (frmWebContestUploaderOther sets the keys WebUpload*).
    /// </summary>
    public static class WebContestStatusUploader
    {
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "", Q20 = "", Q60 = "";

        // What the last post did; the uploader window shows it.
        public static string Status = "Nothing posted yet.";

        // Minutes counted since the last post, or since the settings were saved.
        public static int MinutesSincePost = 0;

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public static void MinuteTick()
        {
            string address = MainWorker.GetSetting("WebUploadAddress", "");
            if (!MainWorker.GetSetting("WebUploadEnabled", false) || address.Length == 0)
            {
                return;
            }
            MinutesSincePost++;
            if (MinutesSincePost < MainWorker.GetSetting("WebUploadInterval", 5))
            {
                return;
            }
            MinutesSincePost = 0;
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                { "call", MainWorker.GetSetting("WebUploadCall", Variables.userCall) },
                { "qsos", ValueScore1 }, { "points", ValueScore2 }, { "mults", ValueScore3 }, { "score", ValueScore4 },
                { "q20", Q20 }, { "q60", Q60 }
            };
            // Posted in the background so that a slow or missing site never holds up logging.
            Task.Run(() => Post(address, fields));
        }

        private static void Post(string address, Dictionary<string, string> fields)
        {
            string time = DateTime.UtcNow.ToString("HH:mm") + " UTC";
            try
            {
                client.PostAsync(address, new FormUrlEncodedContent(fields)).Result.EnsureSuccessStatusCode();
                Status = "Score posted at " + time + ".";
            }
            catch (Exception e)
            {
                Status = "Score upload failed at " + time + ": " + e.GetBaseException().Message;
                Form main = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                if (main != null)
                {
                    FormFunctions.SetTextToControl(main, main.Controls.Find("lblSmallDialogue", true)[0], Status, 1, true);
                }
            }
        }
    }
}
