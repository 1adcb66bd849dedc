using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor;

public static partial class MainWorker
{
    public static TelnetWorker telnetWorker = new TelnetWorker();

    public static void SpotLast(Label lblDialogue) => SpotContact(QSOList.QSOlist.LastOrDefault(), lblDialogue);

    // Sends a contact to the cluster as "DX kHz call mode" and says what happened.
    public static void SpotContact(VariablesQSORecord q, Label lblDialogue)
    {
        if (q == null || !double.TryParse(q.fldFrequency, out double mhz) || mhz <= 0)
        {
            lblDialogue.Text = "There is no contact with a frequency to spot.";
            return;
        }
        string line = "DX " + (mhz * 1000).ToString("0.0", CultureInfo.InvariantCulture) + " " + q.fldCall + " " + q.fldMode;
        lblDialogue.Text = telnetWorker.Send(line) ? "Spotted: " + line : "Not connected to a DX cluster.";
    }

    public static void ToggleSpotStationsOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) => Toggle("SpotOnEntry", "Spot on entry", lblDialogue, item);
    public static void ToggleJumpToNextDXSpotOnEntry(Form form, Label lblDialogue, ToolStripMenuItem item) => Toggle("JumpToNextSpotOnEntry", "Jump to next spot on entry", lblDialogue, item);

    private static void Toggle(string key, string name, Label lblDialogue, ToolStripMenuItem item)
    {
        item.Checked = !GetSetting(key, false);
        SetSetting(key, item.Checked);
        SaveSettings();
        lblDialogue.Text = name + (item.Checked ? " is on." : " is off.");
    }

    // Zones spotted on the current band and not worked there get the needed-spot colour.
    public static void ColorNeededSpotZones()
    {
        // OtherMultipliersSections20 holds the zones worked on 20 m.
        List<string> worked = (List<string>)typeof(OtherMultiplierLists).GetField("OtherMultipliersSections" + Variables.currentBand)?.GetValue(null) ?? new List<string>();
        for (int n = 0; n < SectionCounter; n++)
        {
            if (!worked.Contains(lblSecAbbr[n]) && LastSpotInZone(lblSecAbbr[n]) != null) lblSecCtl[n].ForeColor = Variables.MultiplierColorNeededSpot;
        }
    }

    public static TelnetWorker.Spot LastSpotInZone(string zone) => telnetWorker.Spots.LastOrDefault(s => s.Zone == zone && s.Band == Variables.currentBand);
}
