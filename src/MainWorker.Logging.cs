using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static double DeductedPoints = 0;
        public static int CCounter = 0;
        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static bool NeedToList = false;
        public static bool ListingNow = false;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        public static double TotalScore = 0;

        public static double TotalContactPoints
        {
            get
            {
                double points, total = 0;
                foreach (VariablesQSORecord qso in QSOList.QSOlist)
                {
                    if (double.TryParse(qso.fldPoints, out points)) total += points;
                }
                return total - DeductedPoints;
            }
        }

        /// <summary>
        /// Lists the log newest first: the last 20 or all, as the form's radio buttons say, and
        /// only the current band when ListCurrentBandOnly.
        /// </summary>
        public static void ListCallsInMainList(Form form, ListView listView, int index)
        {
            ListingNow = true;
            NeedToList = false;
            IEnumerable<VariablesQSORecord> qsos = Enumerable.Reverse(QSOList.QSOlist);
            if (ListCurrentBandOnly)
            {
                qsos = qsos.Where(q => q.fldBand == Variables.currentBand);
            }
            Control[] last20 = form.Controls.Find("radioButtonLast20", true);
            if (last20.Length > 0 && ((RadioButton)last20[0]).Checked)
            {
                qsos = qsos.Take(20);
            }
            FillContactList(listView, qsos);
            Control[] heading = form.Controls.Find("lblRecentContacts", true);
            if (heading.Length > 0)
            {
                heading[0].Text = "Recent Contacts (" + QSOList.QSOlist.Count + ")";
            }
            ListingNow = false;
        }

        // One row a contact, in the columns of the main list.
        public static void FillContactList(ListView listView, IEnumerable<VariablesQSORecord> qsos)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (VariablesQSORecord qso in qsos)
            {
                listView.Items.Add(new ListViewItem(ContactColumns(qso)));
            }
            listView.EndUpdate();
        }

        private static string[] ContactColumns(VariablesQSORecord q)
        {
            return new[] { q.fldCall, q.fldBand, q.fldMode, q.fldDateStr, q.fldTimeOnStr, q.fldRSTS, q.fldRSTR, q.fldCQZone, q.fldState, q.fldCountryWorked, q.fldPoints, q.fldComputerName };
        }

        public static void CopyLastContactToClipboard()
        {
            if (QSOList.QSOlist.Count > 0)
            {
                Clipboard.SetText(string.Join(" ", ContactColumns(QSOList.QSOlist[QSOList.QSOlist.Count - 1]).Where(s => s.Length > 0)));
            }
        }

        public static string DetermineSerialNumberSent(bool next)
        {
            return (QSOList.QSOlist.Count + (next ? 1 : 0)).ToString();
        }

        /// <summary>
        /// The rules every entry path shares: a band must be chosen, and an unregistered copy
        /// logs at most 30 contacts.
        /// </summary>
        public static bool PreLogCheck(TextBox txtEntryCall, Label lblDialogue, Label lblPossibleDuplicates)
        {
            string refusal = "";
            if (Variables.currentBand.Length == 0)
            {
                refusal = "Please select your band from the menu options before logging a contact!";
            }
            else if (Variables.userPasswordStatus != "7.8" && QSOList.QSOlist.Count >= 30)
            {
                refusal = "This unregistered copy is limited to 30 contacts. Please register (File > Register) to log more.";
            }
            if (refusal.Length == 0)
            {
                return true;
            }
            System.Media.SystemSounds.Beep.Play();
            lblDialogue.Text = refusal;
            return false;
        }
    }
}
