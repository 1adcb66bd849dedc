/*
 * OpenTelnet starts a background thread that connects to the host and port from the settings,
 * sends the user's call, and then reads lines until the connection ends. Each line matching the DX
 * spot pattern is handed to lvDXSpot's UI thread. There AddSpot turns it into a Spot, appends it
 * to Spots, puts a row at the top of lvDXSpot and raises SpotsChanged. Lists made by SpotList
 * refill themselves from that event until their form closes. Send and the keep-alive write through
 * the current connection's writer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    // The DX cluster client: each "DX de" line becomes a spot and a row of lvDXSpot.
    public class TelnetWorker
    {
        public class Spot { public string Time, Call, Band, Comment, Zone; public double MHz; }

        public List<Spot> Spots = new List<Spot>();     // oldest first
        public event Action SpotsChanged;
        /// <summary>
        /// Group 1 is the frequency in kHz, group 2 the call, group 3 the comment and group 4 the
        /// four-digit time before Z.
        /// </summary>
        private Regex spotLine = new Regex(@"DX de \S+?:\s*([\d.]+)\s+(\S+)\s*(.*?)\s*(\d{4})Z");
        public ListView lvDXSpot;
        private TcpClient client;
        private StreamWriter writer;
        /// <summary>
        /// Counts calls to IncrementKeepAliveCounter since the last keep-alive.
        /// </summary>
        private int keepAliveCounter;

        public bool TelnetEnabled()
        {
            return MainWorker.GetSetting("TelnetEnabled", false);
        }

        public int TelnetDXDataSource()
        {
            return 0;     // telnet only
        }

        public bool TelnetKeepAliveEnabled()
        {
            return MainWorker.GetSetting("TelnetKeepAliveMinutes", 0) > 0;
        }

        public void IncrementKeepAliveCounter()
        {
            // With the setting at 5, the fifth call sends an empty line and starts the count
            // again. With 0 or less, every call sends one.
            if (++keepAliveCounter < MainWorker.GetSetting("TelnetKeepAliveMinutes", 0)) return;
            keepAliveCounter = 0;
            Send("");
        }

        public void ShowDXSpottingForm()
        {
            if (new frmDXSpottingSettings().ShowDialog() == DialogResult.OK) OpenTelnet();
        }

        // Drops any connection, then connects when enabled.
        public void OpenTelnet()
        {
            // Closing the old connection ends its reading thread. Clearing writer makes Send fail
            // until the new connection has its writer.
            client?.Close();
            writer = null;
            string host = MainWorker.GetSetting("TelnetHost", "");
            if (!TelnetEnabled() || host == "") return;
            int port = MainWorker.GetSetting("TelnetPort", 7300);
            // Each reading thread gets its own connection object, so the check at the end of Read
            // can tell whether that thread is still the current one.
            TcpClient c = client = new TcpClient();
            new Thread(() => Read(c, host, port)) { IsBackground = true }.Start();
        }

        private void Read(TcpClient c, string host, int port)
        {
            try
            {
                c.Connect(host, port);
                StreamReader reader = new StreamReader(c.GetStream());
                writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine(Variables.userCall);        // answers the login prompt
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Match m = spotLine.Match(line);
                    // m is declared inside the loop, so each queued call parses its own match.
                    if (m.Success) lvDXSpot.BeginInvoke((Action)(() => AddSpot(m)));
                }
            }
            catch (Exception) { }   // refused, dropped or closed
            // Only the thread of the current connection clears writer; an older thread ending
            // after a reconnect leaves the new writer alone.
            if (client == c) writer = null;
        }

        private void AddSpot(Match m)
        {
            // kHz to MHz: 14080.0 becomes 14.08.
            double mhz = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / 1000;
            Spot s = new Spot { Time = m.Groups[4].Value, Call = m.Groups[2].Value.ToUpper(), MHz = mhz, Comment = m.Groups[3].Value, Band = FENVIDEX_RTTY_Logger.BandSectionStateLookup.BandFromFrequency(mhz.ToString()) };
            // The zone stays empty when the call is not found.
            s.Zone = CountryList.Lookup(s.Call)?.CQZone ?? "";
            Spots.Add(s);
            // Inserted at the top, so lvDXSpot shows the newest spot first while Spots keeps the
            // oldest first.
            lvDXSpot.Items.Insert(0, Row(s));
            MainWorker.ColorNeededSpotZones();
            SpotsChanged?.Invoke();
        }

        // The spot windows show the spots again, e.g. those of a new band.
        public void RefreshSpotWindows()
        {
            SpotsChanged?.Invoke();
        }

        public static ListViewItem Row(Spot s)
        {
            return new ListViewItem(new[] { s.Time, s.Call, s.MHz.ToString("N5"), s.Comment }) { Tag = s };
        }

        // A window's spot list, refilled as spots arrive.
        public ListView SpotList(Form owner, Func<IEnumerable<Spot>> pick)
        {
            ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string c in new[] { "Time", "Call", "Frequency", "Comment" }) lv.Columns.Add(c, 100);
            Action fill = () => { lv.Items.Clear(); lv.Items.AddRange(pick().Select(Row).ToArray()); };
            fill();
            SpotsChanged += fill;
            // Unsubscribes when the form closes, so later spots do not try to fill a disposed
            // list.
            owner.FormClosed += (s, e) => SpotsChanged -= fill;
            owner.Controls.Add(lv);
            return lv;
        }

        public bool Send(string line)
        {
            // With no connection, writer is null and the exception is caught, so the result is
            // false.
            try { writer.WriteLine(line); return true; }
            catch (Exception) { return false; }     // no connection
        }
    }
}
