/*
 * Counts calls to MinuteTick while posting is turned on. On the interval's call, it posts the call
 * sign and the score values as form fields to the configured address on a thread-pool task. Status
 * records the result.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading.Tasks;

namespace ZalleDor
{
    // Posts the score to a score site every few minutes when turned on.
    public static class WebContestStatusUploader
    {
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "", Q20 = "", Q60 = "";
        public static string Status = "";
        public static int MinutesSincePost = 0;

        public static void MinuteTick()
        {
            string address = MainWorker.GetSetting("WebUploadAddress", "");
            // Disabled or without an address, the call returns before counting. With an interval
            // of 5, calls one to four return and the fifth posts.
            if (!MainWorker.GetSetting("WebUploadEnabled", false) || address.Length == 0 || ++MinutesSincePost < MainWorker.GetSetting("WebUploadInterval", 5))
            {
                return;
            }
            MinutesSincePost = 0;
            // The fields are read here on the calling thread, so the post sends the values as they
            // were at this tick.
            NameValueCollection fields = new NameValueCollection
            {
                { "call", MainWorker.GetSetting("WebUploadCall", "").ToUpper() }, { "qsos", ValueScore1 }, { "points", ValueScore2 },
                { "mults", ValueScore3 }, { "score", ValueScore4 }, { "q20", Q20 }, { "q60", Q60 }
            };
            Task.Run(() =>
            {
                // The time is taken when the task runs, not when the tick came.
                string time = DateTime.UtcNow.ToString("HH:mm") + " UTC";
                try
                {
                    new WebClient().UploadValues(address, fields);
                    Status = "Score posted at " + time + ".";
                }
                catch (Exception e)
                {
                    // Status is written from the task's thread and keeps the failure message.
                    Status = "Score upload failed at " + time + ": " + e.Message;
                }
            });
        }
    }
}
