/*
 * Records, per band, the countries and states worked (a private dictionary filled on demand) and
 * the zones worked (the six public Sections lists). AddToList takes one contact's name and zone
 * and adds each of them at most once per band. AddSingleToList and RefreshListboxForCurrentBand
 * mirror a band's names into a list box on the UI thread. The zone lists also colour MainWorker's
 * section labels for Variables.currentBand. BandTable and Scores3830Calculator count the same
 * lists, so a multiplier worked on two bands counts twice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The multipliers worked on each band: countries and states (shown in the band's list box)
    /// and CQ zones "01" to "40".
    /// </summary>
    public static class OtherMultiplierLists
    {
        /// <summary>
        /// Gives the row order of the table and the bands summed in the totals. These strings must
        /// match fldBand and Variables.currentBand exactly.
        /// </summary>
        public static readonly string[] Bands = { "160", "80", "40", "20", "15", "10" };
        public static List<string> OtherMultipliersSections160 = new List<string>();
        public static List<string> OtherMultipliersSections80 = new List<string>();
        public static List<string> OtherMultipliersSections40 = new List<string>();
        public static List<string> OtherMultipliersSections20 = new List<string>();
        public static List<string> OtherMultipliersSections15 = new List<string>();
        public static List<string> OtherMultipliersSections10 = new List<string>();
        private static Dictionary<string, List<string>> names = new Dictionary<string, List<string>>();

        public static List<string> Sections(string band)
        {
            switch (band)
            {
                case "160": return OtherMultipliersSections160;
                case "80": return OtherMultipliersSections80;
                case "40": return OtherMultipliersSections40;
                case "20": return OtherMultipliersSections20;
                case "15": return OtherMultipliersSections15;
                case "10": return OtherMultipliersSections10;
            }
            // An unknown band gets a new empty list on every call, so a zone added for it is not
            // kept.
            return new List<string>();
        }

        private static List<string> Names(string band)
        {
            // A band outside Bands still gets an entry here, but TotalMultipliers and BandTable
            // never count it.
            if (!names.ContainsKey(band)) names[band] = new List<string>();
            return names[band];
        }

        public static void ClearMultiplierLists()
        {
            // Names are dropped entirely, while the public zone lists are emptied in place rather
            // than replaced.
            names.Clear();
            foreach (string band in Bands) Sections(band).Clear();
        }

        // Adds the name and zone once each; true when the name was new on that band.
        public static bool AddToList(string band, string name, string zone)
        {
            // The zone is recorded even when the name is empty or already known; the result
            // reflects the name only. For example, calling AddToList("20", "Canada", "05") twice
            // returns true and then false, and "05" is listed once.
            if (zone.Length > 0 && !Sections(band).Contains(zone)) Sections(band).Add(zone);
            if (name.Length == 0 || Names(band).Contains(name)) return false;
            Names(band).Add(name);
            return true;
        }

        public static void AddSingleToList(string band, string name, Form form, ListBox listBox, string zone)
        {
            // The list box changes only when the name was new on that band.
            if (AddToList(band, name, zone)) FormFunctions.OnUIThread(form, () => listBox.Items.Add(name));
        }

        public static void RefreshListboxForCurrentBand(Form form, ListBox listBox, string band)
        {
            FormFunctions.OnUIThread(form, () =>
            {
                listBox.Items.Clear();
                listBox.Items.AddRange(Names(band).ToArray());
            });
        }

        public static int TotalMultipliers()
        {
            // For example, 3 names and 2 zones on 20 m plus 1 name and 4 zones on 40 m give 10.
            return Bands.Sum(b => Names(b).Count + Sections(b).Count);
        }

        public static void ColorSectionsOnLoad(Form form)
        {
            for (int n = 0; n < MainWorker.SectionCounter; n++) ColorSectionsSingle(form, MainWorker.lblSecAbbr[n]);
        }

        // A zone worked on the current band is drawn green, any other in the form's colour.
        public static void ColorSectionsSingle(Form form, string zone)
        {
            // Only the first SectionCounter labels are searched, and a zone missing from them is
            // ignored.
            int n = Array.IndexOf(MainWorker.lblSecAbbr, zone, 0, MainWorker.SectionCounter);
            if (n < 0) return;
            // The colour depends on the band current at the time of this call, so a band change
            // does not repaint the labels unless this is called again.
            Color color = Sections(Variables.currentBand).Contains(zone) ? Color.Green : form.ForeColor;
            FormFunctions.OnUIThread(form, () => MainWorker.lblSecCtl[n].ForeColor = color);
        }

        private static double Points(IEnumerable<VariablesQSORecord> qsos)
        {
            double sum = 0, p;
            // Points that do not parse are skipped. The invariant culture makes "2.5" parse
            // whatever the machine's locale is.
            foreach (VariablesQSORecord q in qsos) if (double.TryParse(q.fldPoints, NumberStyles.Float, CultureInfo.InvariantCulture, out p)) sum += p;
            return sum;
        }

        // The table of contacts, points and multipliers by band, as the statistics show it.
        public static string BandTable()
        {
            // Fixed-width columns: the band is left-aligned in 6 characters, and the counts are
            // right-aligned in 8, 8, 10 and 8.
            string text = string.Format("{0,-6}{1,8}{2,8}{3,10}{4,8}\r\n", "Band", "QSOs", "Points", "Cty+St", "Zones");
            foreach (string b in Bands)
            {
                var qsos = QSOList.QSOlist.Where(q => q.fldBand == b).ToList();
                text += string.Format("{0,-6}{1,8}{2,8}{3,10}{4,8}\r\n", b, qsos.Count, Points(qsos), Names(b).Count, Sections(b).Count);
            }
            return text;
        }

        // Totals match the score labels: points (less deductions) times all multipliers.
        public static string Scores3830Calculator()
        {
            // Total points are truncated to a whole number before the multiplication.
            int points = (int)MainWorker.TotalContactPoints;
            int mults = TotalMultipliers();
            // The claimed score is points times all multipliers; for example, 150 points and 10
            // multipliers give 1,500. N0 uses the current culture's digit grouping.
            return BandTable() + string.Format("{0,-6}{1,8}{2,8}{3,10}{4,8}\r\n\r\n", "Total", QSOList.QSOlist.Count, points,
                Bands.Sum(b => Names(b).Count), Bands.Sum(b => Sections(b).Count))
                + "Multipliers: " + mults.ToString("N0") + "\r\nClaimed score: " + (points * mults).ToString("N0") + "\r\n";
        }
    }
}
