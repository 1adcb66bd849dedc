using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class DxTests
    {
        // The program and a second connection (W1AW) on the stand-in cluster.
        static void WithCluster(Action<Form1, StreamReader, StreamWriter> test)
        {
            // Port 0 lets the operating system choose a free port; server.Port then reads the port
            // actually bound.
            DXClusterServer server = DXClusterServer.Start(0);
            TcpClient other = new TcpClient();
            string call = Variables.userCall;
            Form1 form = null;
            try
            {
                form = TestApp.Start();
                // The call is set before OpenTelnet, so the program logs in as K1TEST, which is
                // the call the DX de line at 380 must carry.
                Variables.userCall = "K1TEST";
                MainWorker.SetSetting("TelnetEnabled", true);
                MainWorker.SetSetting("TelnetHost", "127.0.0.1");
                MainWorker.SetSetting("TelnetPort", server.Port);
                MainWorker.telnetWorker.OpenTelnet();
                other.Connect("127.0.0.1", server.Port);
                // With a receive timeout, the reading loop at 379 fails after 5 seconds instead of
                // hanging if no spot arrives.
                other.ReceiveTimeout = 5000;
                StreamWriter writer = new StreamWriter(other.GetStream()) { AutoFlush = true };
                writer.WriteLine("w1aw");
                Assert.True(TestApp.Pump(() => server.Count == 2));
                test(form, new StreamReader(other.GetStream()), writer);
            }
            finally
            {
                form?.Close();
                Variables.userCall = call;
                QSOList.QSOlist.Clear();
                MainWorker.telnetWorker.Spots.Clear();
                other.Close();
            }
        }

        [Fact]
        public void SpotLineBecomesRowAndClickFillsEntry()
        {
            WithCluster((form, reader, writer) =>
            {
                ListView lv = TestApp.Get<ListView>(form, "lvDXSpot");
                TestApp.Call(form, "bandMapToolStripMenuItem_Click", null, EventArgs.Empty);
                ListView map = Application.OpenForms.OfType<frmBandMap>().Single().Controls.OfType<ListView>().Single();
                // The cluster turns this into a DX de line with the call upper-cased. The program
                // shows the frequency in MHz: 14085.0 kHz becomes 14.08500, as the pattern at 356
                // expects.
                writer.WriteLine("DX 14085.0 ja1abc RTTY CQ");
                Assert.True(TestApp.Pump(() => lv.Items.Count == 1));
                // The band map shows the current band's spots, and follows a band change.
                Assert.Single(map.Items);
                // The spot is at 14.085 MHz, which is 20 m, so the map empties on 40 m and shows
                // the spot again on 20 m.
                TestApp.Call(form, "lbl40_Click", null, EventArgs.Empty);
                Assert.Empty(map.Items);
                TestApp.Call(form, "lbl20_Click", null, EventArgs.Empty);
                Assert.Single(map.Items);
                Assert.Matches(@"^\d{4} JA1ABC 14\.08500 RTTY CQ$", string.Join(" ", lv.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text)));

                lv.Items[0].Selected = true;
                TestApp.Call(form, "lvDXSpot_Click", lv, EventArgs.Empty);
                Assert.Equal("JA1ABC", TestApp.Get<TextBox>(form, "txtEntryCall").Text);
                Assert.Equal("14.08500", TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
                Assert.Equal("20", TestApp.Get<TextBox>(form, "txtEntryBand").Text);
            });
        }

        [Fact]
        public void SpotLastReachesTheClusterOrSaysWhyNot()
        {
            WithCluster((form, reader, writer) =>
            {
                Label dialogue = TestApp.Get<Label>(form, "lblDialogue");
                // The log is still empty at this point, so there is nothing to spot.
                MainWorker.SpotLast(dialogue);
                Assert.Equal("No contact with a frequency to spot.", dialogue.Text);

                QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "DL1XYZ", fldFrequency = "14.08000", fldMode = "RTTY" });
                TestApp.Call(form, "btnSpotLast_Click", null, EventArgs.Empty);
                // The contact's 14.08000 MHz is sent in kHz as 14080.0.
                Assert.Equal("Spotted: DX 14080.0 DL1XYZ RTTY", dialogue.Text);
                string line;
                while (!(line = reader.ReadLine()).Contains("DX de")) { }
                Assert.Matches(@"DX de K1TEST:\s+14080\.0\s+DL1XYZ\s+RTTY\s+\d{4}Z$", line);

                // With both toggles on, a logged contact is spotted and the next spot up the band loaded.
                writer.WriteLine("DX 14090.0 lu1aa RTTY");
                // Spots then holds DL1XYZ at 14.080 MHz and LU1AA at 14.090 MHz.
                Assert.True(TestApp.Pump(() => MainWorker.telnetWorker.Spots.Count == 2));
                MainWorker.SetSetting("SpotOnEntry", true);
                MainWorker.SetSetting("JumpToNextSpotOnEntry", true);
                TestApp.Fill(form, "Call JA1ABC RSTS 599 RSTR 599 CQZone 25 Frequency 14.08000");
                TestApp.Key(form, "txtEntryCall", '\r');
                // JA1ABC is logged at 14.080 MHz. The next spot above that is LU1AA at 14.090, and
                // DL1XYZ at the same 14.080 is not taken.
                Assert.Equal("LU1AA 14.09000", TestApp.Get<TextBox>(form, "txtEntryCall").Text + " " + TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
                Assert.Equal("Spotted: DX 14080.0 JA1ABC RTTY", dialogue.Text);

                MainWorker.SetSetting("TelnetEnabled", false);
                // With TelnetEnabled off, reopening leaves the program without a cluster
                // connection.
                MainWorker.telnetWorker.OpenTelnet();
                MainWorker.SpotLast(dialogue);
                Assert.Equal("Not connected to a DX cluster.", dialogue.Text);
            });
        }

        [Fact]
        public void NeededZoneWithSpotOnTheBandIsColoured()
        {
            Form1 form = TestApp.Start();
            try
            {
                // Marking zone 05 as worked on 20 m gives the three spots three cases: zone 05
                // already worked on 20, zone 25 needed on 20, and zone 30 spotted only on 40.
                OtherMultiplierLists.OtherMultipliersSections20.Add("05");
                foreach (string s in new[] { "K1ABC 20 05", "JA1ABC 20 25", "VK2ABC 40 30" })
                {
                    string[] p = s.Split(' ');
                    // All three spots get the same 14.08 MHz, so they differ only in their Band
                    // and Zone fields.
                    TelnetWorker.Spot spot = new TelnetWorker.Spot { Call = p[0], Band = p[1], Zone = p[2], MHz = 14.08 };
                    MainWorker.telnetWorker.Spots.Add(spot);
                    TestApp.Get<ListView>(form, "lvDXSpot").Items.Add(TelnetWorker.Row(spot));
                }
                // The recolouring is run by calling CompletedBandMapClicking directly, once the
                // spots are in place.
                TestApp.Call(form, "CompletedBandMapClicking");
                Label zone25 = MainWorker.lblSecCtl[24];
                Color needed = Variables.MultiplierColorNeededSpot;
                Assert.Equal(needed, zone25.ForeColor);
                Assert.NotEqual(needed, MainWorker.lblSecCtl[4].ForeColor);    // worked on 20
                Assert.NotEqual(needed, MainWorker.lblSecCtl[29].ForeColor);   // spotted on 40 only

                TestApp.Call(form, "SectionMouseHover", zone25, EventArgs.Empty);
                Assert.Contains("Spot: JA1ABC 14.08000", TestApp.Get<Label>(form, "lblPossibleDuplicates").Text);
                TestApp.Call(form, "SectionMouseClick", zone25, EventArgs.Empty);
                Assert.Equal("JA1ABC 14.08000", TestApp.Get<TextBox>(form, "txtEntryCall").Text + " " + TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
            }
            finally
            {
                // The zone list is static and shared, so the added "05" is removed again for later
                // tests.
                OtherMultiplierLists.OtherMultipliersSections20.Remove("05");
                MainWorker.telnetWorker.Spots.Clear();
                form.Close();
            }
        }
    }
}
