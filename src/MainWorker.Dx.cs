using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        public static TelnetWorker telnetWorker = new TelnetWorker();

        // Sends the last contact to the cluster as "DX kHz call mode".
        public static void SpotLast(Label lblDialogue)
        {
            VariablesQSORecord q = QSOList.QSOlist.LastOrDefault();
            if (q == null || !double.TryParse(q.fldFrequency, out double mhz) || mhz <= 0)
            {
                lblDialogue.Text = "No contact with a frequency to spot.";
                return;
            }
            string line = "DX " + (mhz * 1000).ToString("0.0", CultureInfo.InvariantCulture) + " " + q.fldCall + " " + q.fldMode;
            lblDialogue.Text = telnetWorker.Send(line) ? "Spotted: " + line : "Not connected to a DX cluster.";
        }

        public static void ToggleSpotStationsOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) => Toggle("Spot On Entry", lblDialogue, item);
        public static void ToggleJumpToNextDXSpotOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) => Toggle("Jump To Next Spot On Entry", lblDialogue, item);

        private static void Toggle(string name, Label lblDialogue, ToolStripMenuItem item)
        {
            item.Checked = !GetSetting(name.Replace(" ", ""), false);
            SetSetting(name.Replace(" ", ""), item.Checked);
            SaveSettings();
            lblDialogue.Text = name + (item.Checked ? " is on." : " is off.");
        }

        // Zones spotted on this band and not worked on it get the needed-spot colour.
        public static void ColorNeededSpotZones()
        {
            // e.g. OtherMultipliersSections20
            List<string> worked = (List<string>)typeof(OtherMultiplierLists).GetField("OtherMultipliersSections" + Variables.currentBand)?.GetValue(null) ?? new List<string>();
            for (int n = 0; n < SectionCounter; n++)
            {
                if (!worked.Contains(lblSecAbbr[n]) && LastSpotInZone(lblSecAbbr[n]) != null)
                {
                    lblSecCtl[n].ForeColor = Variables.MultiplierColorNeededSpot;
                }
            }
        }

        public static TelnetWorker.Spot LastSpotInZone(string zone) => telnetWorker.Spots.LastOrDefault(s => s.Zone == zone && s.Band == Variables.currentBand);
    }
}
