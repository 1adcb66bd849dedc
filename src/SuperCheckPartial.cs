/*
 * Keeps a list of callsigns from the file named in the SCPFile setting, and returns those
 * containing a typed part.
 */
using System.IO;
using System.Linq;

namespace ZalleDor
{
    public static class SuperCheckPartial
    {
        public static bool currentlyShowingForm = false;
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;
        private static string[] calls = new string[0];

        public static void LoadSettings()
        {
            SCPEnabled = MainWorker.GetSetting("SCPFileEnabled", false);
            showResultsOnSeperateForm = MainWorker.GetSetting("SCPSeparateForm", false);
        }

        public static void OpenSCPFile()
        {
            string file = MainWorker.GetSetting("SCPFile", "");
            // Lines starting with # are skipped, and the rest are trimmed and upper-cased. A
            // missing file leaves the list empty.
            calls = File.Exists(file) ? File.ReadAllLines(file).Where(l => !l.StartsWith("#")).Select(l => l.Trim().ToUpper()).ToArray() : new string[0];
        }

        // Calls holding the part typed, once it has two characters.
        public static string[] Matches(string part)
        {
            part = part.ToUpper();
            // A part of zero or one character matches nothing. Matches keep the file's order, with
            // at most 50 returned.
            return calls.Where(c => part.Length > 1 && c.Contains(part)).Take(50).ToArray();
        }
    }
}
