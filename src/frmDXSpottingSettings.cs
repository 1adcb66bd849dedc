/*
 * Settings window for the DX cluster connection and for which spot windows open at start. The
 * boxes are filled from the stored settings and flags when the window is built. OK writes them all
 * back, with the text trimmed, before a single SaveSettings call. Because it is a DialogResult
 * button, OK also closes the window when it is shown as a dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    // DX cluster settings and the spot windows to show on start. OK saves them.
    public class frmDXSpottingSettings : Form
    {
        public CheckBox chkEnabled = Check("Connect to a DX cluster", MainWorker.GetSetting("TelnetEnabled", false));
        /// <summary>
        /// Each box's Name is its settings key, which the OK loop uses to save the box under the
        /// key it was read from.
        /// </summary>
        public TextBox txtHost = Box("TelnetHost", ""), txtPort = Box("TelnetPort", "7300"), txtKeepAlive = Box("TelnetKeepAliveMinutes", "0");
        public CheckBox chkBandMap = Check("Show the band map on start", Variables.ShowBandMapOnStart);
        public CheckBox chkSpotsForm = Check("Show the large spots window on start", Variables.ShowSeparateDXFormOnStart);
        public CheckBox chkGraph = Check("Show the spots graph on start", Variables.DisplayDXSpotsSumGraphOnStartUp);
        public Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };

        public frmDXSpottingSettings()
        {
            Text = "DX Spotting";
            ClientSize = new Size(280, 320);
            AcceptButton = btnOK;
            // The top-down panel stacks its controls in the order given, so this list is the
            // on-screen order.
            Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Controls = { chkEnabled, new Label { Text = "Host" }, txtHost, new Label { Text = "Port" }, txtPort, new Label { Text = "Keep-alive minutes (0 = off)", AutoSize = true }, txtKeepAlive, chkBandMap, chkSpotsForm, chkGraph, btnOK } });
            btnOK.Click += (s, e) =>
            {
                MainWorker.SetSetting("TelnetEnabled", chkEnabled.Checked);
                foreach (TextBox t in new[] { txtHost, txtPort, txtKeepAlive }) MainWorker.SetSetting(t.Name, t.Text.Trim());
                Variables.ShowBandMapOnStart = chkBandMap.Checked;
                Variables.ShowSeparateDXFormOnStart = chkSpotsForm.Checked;
                Variables.DisplayDXSpotsSumGraphOnStartUp = chkGraph.Checked;
                MainWorker.SaveSettings();
            };
        }

        private static CheckBox Check(string text, bool on)
        {
            return new CheckBox { Text = text, Checked = on, AutoSize = true };
        }

        private static TextBox Box(string key, string value)
        {
            return new TextBox { Name = key, Text = MainWorker.GetSetting(key, value) };
        }
    }
}
