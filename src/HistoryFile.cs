/*
 * Fills empty entry boxes for a call from a comma-separated history file and puts a note in the
 * dialogue label. LookupCall finds the first row whose call column matches and copies each of
 * seventeen named columns into the box at the same position. It then appends a found message
 * through Say. The shared said field remembers that text, so the next lookup can strip it again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalleDor;

namespace FENVIDEX_RTTY_Logger
{
    // A comma-separated file whose header names the columns: call,name,state,...
    public static class HistoryFile
    {
        // The column for each box LookupCall is handed, by position.
        private static readonly string[] columns = "country,prefix,cq,itu,cont,name,county,grid,section,state,class,power,qth,member,age,exch,comment".Split(',');
        // What the last lookup said; the next one removes it.
        private static string said = "";

        public static void LookupCall(string call, Label lblDialogue, TextBox t1, TextBox t2, TextBox t3, TextBox t4, TextBox t5, TextBox t6, TextBox t7, TextBox t8, TextBox t9, TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int option)
        {
            // Only the text the last lookup appended is removed, so other dialogue stays. This
            // runs before the enabled check, so the old note is cleared even when the file is off.
            if (said != "") lblDialogue.Text = lblDialogue.Text.Replace(said, "");
            said = "";
            string file = MainWorker.GetSetting("HistoryFile", "");
            if (!MainWorker.GetSetting("HistoryFileEnabled", false) || !File.Exists(file)) return;
            TextBox[] boxes = { t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, t11, t12, t13, t14, t15, t16, t17 };
            string[] lines = File.ReadAllLines(file);
            string[] header = lines.First().ToLower().Replace(" ", "").Split(',');
            // Cells are trimmed and compared ignoring case. If there is no call column, the index
            // is -1, ElementAtOrDefault gives null, and no row matches.
            string[] f = lines.Select(l => l.Split(',').Select(v => v.Trim()).ToArray()).FirstOrDefault(l => call.Equals(l.ElementAtOrDefault(Array.IndexOf(header, "call")), StringComparison.OrdinalIgnoreCase));
            if (f == null) return;
            for (int n = 0; n < columns.Length; n++)
            {
                // Position n pairs box n+1 with columns[n]; for example, n = 5 sends the name
                // column to t6. A column missing from the header gives null and is skipped.
                string value = f.ElementAtOrDefault(Array.IndexOf(header, columns[n]));
                // A box the user has already typed in is left as it is.
                if (value != null && boxes[n].TextLength == 0) boxes[n].Text = value;
            }
            Say(lblDialogue, call.ToUpper() + " found in the history file.");
        }

        public static void NameForDialogue(TextBox txtEntryNameR, Label lblDialogue, string call)
        {
            if (txtEntryNameR.TextLength > 0) Say(lblDialogue, "Say hello to " + txtEntryNameR.Text + "!");
        }

        private static void Say(Label lblDialogue, string text)
        {
            said += "  " + text;
            lblDialogue.Text += "  " + text;
        }
    }
}
