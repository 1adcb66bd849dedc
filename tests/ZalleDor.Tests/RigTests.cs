using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class RigTests
    {
        [Fact]
        public void BandPlanGivesModeAndFamily()
        {
            // Each band: a CW, an RTTY and a phone frequency; off the bands the given mode stays.
            double[] bands = { 1.81, 1.84, 1.9, 3.52, 3.58, 3.75, 7.02, 7.05, 7.2, 14.025, 14.085, 14.25, 21.02, 21.08, 21.3, 28.02, 28.08, 28.5 };
            string[] modes = { "CW", "RTTY", "SSB" };
            for (int n = 0; n < bands.Length; n++)
            {
                Assert.Equal(modes[n % 3], RigInterface.DetermineMode(bands[n], "FM", false));
            }
            Assert.Equal("FM", RigInterface.DetermineMode(10.12, "FM", false));
            Assert.Equal("RTTY", RigInterface.DetermineMode(0, "RTTY", false));
            Assert.Equal("CW", RigInterface.PH_CWorDig("CW"));
            foreach (string mode in new[] { "SSB", "USB", "LSB", "AM", "FM", "PH" })
            {
                Assert.Equal("PH", RigInterface.PH_CWorDig(mode));
            }
            foreach (string mode in new[] { "RTTY", "PSK31", "FT8" })
            {
                Assert.Equal("DIG", RigInterface.PH_CWorDig(mode));
            }
        }

        [Fact]
        public void SpotClickTunesTheRadioAndTheLabelFollows()
        {
            Form1 form = TestApp.Start();
            try
            {
                RigInterface.PollingRig = true;
                ListView spots = TestApp.Get<ListView>(form, "lvDXSpot");
                spots.Items.Add(new ListViewItem(new[] { "1200Z", "DL1ABC", "7.02500", "CQ" })).Selected = true;
                TestApp.Call(form, "lvDXSpot_Click", null, null);
                Assert.Equal(7.025, StandInRadio.Frequency);
                Assert.Equal("CW", StandInRadio.Mode);
                Assert.Equal("CW", TestApp.Get<TextBox>(form, "txtEntryMode").Text);
                Assert.Equal("40", TestApp.Get<TextBox>(form, "txtEntryBand").Text);
                Assert.True(TestApp.Get<ToolStripMenuItem>(form, "mnuBand40").Checked);
                Assert.Equal("7.02500", TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
                TestApp.Call(form, "tmrSecond_Tick", null, null);
                Label shown = TestApp.Get<Label>(form, "lblUserFrequency");
                Assert.True(shown.Visible);
                Assert.Equal("7.02500", shown.Text);
            }
            finally
            {
                RigInterface.PollingRig = false;
                form.Close();
            }
        }

        [Fact]
        public void RepeatSendsCQAgainOnceTheKeyerIsIdleUntilTurnedOff()
        {
            Form1 form = TestApp.Start();
            try
            {
                CW.KeyingOption = 3;
                MainWorker.SetSetting("CWSpeed", 100);
                MainWorker.SetSetting("CWMessage1", "CQ {MYCALL}");
                Variables.userCall = "K1AB";
                frmCWMini mini = new frmCWMini(TestApp.Get<TextBox>(form, "txtEntryCall"), TestApp.Get<Label>(form, "lblSmallDialogue"));
                mini.Owner = form;
                mini.Show();
                mini.nudDelay.Value = 0.2M;
                StandInKeyer.Sent.Clear();
                mini.chkRepeat.Checked = true;
                Assert.Equal(new[] { "CQ K1AB" }, StandInKeyer.Sent);
                // No second CQ while the keyer is still sending the first.
                Assert.True(TestApp.Pump(() => Winkey.WKStatus == 0));
                Assert.Single(StandInKeyer.Sent);
                Assert.True(TestApp.Pump(() => StandInKeyer.Sent.Count >= 3));
                mini.chkRepeat.Checked = false;
                int sent = StandInKeyer.Sent.Count;
                TestApp.Pump(() => false, 1500);
                Assert.Equal(sent, StandInKeyer.Sent.Count);
                mini.Close();
            }
            finally
            {
                CW.RepeatOn = false;
                form.Close();
            }
        }

        [Fact]
        public void FrequencyWindowTunesOrRefusesAndRstEntrySendsExchangeInCW()
        {
            Form1 form = TestApp.Start();
            try
            {
                RigInterface.PollingRig = true;
                frmFrequencyChange change = new frmFrequencyChange(TestApp.Get<TextBox>(form, "txtEntryCall"));
                change.Show();
                change.txtFrequency.Text = "fourteen";
                Assert.Single(TestApp.AnswerMessageBoxes(() => change.btnChange.PerformClick()));
                change.txtFrequency.Text = "21.025";
                change.btnChange.PerformClick();
                Assert.Equal(21.025, StandInRadio.Frequency);
                Assert.Equal("15", Variables.currentBand);
                Assert.Equal("CW", TestApp.Get<TextBox>(form, "txtEntryMode").Text);
                Assert.Equal("21.02500", TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
                change.Close();

                // Entering the RST box in CW with keying on sends the call and the exchange.
                CW.KeyingOption = 3;
                MainWorker.SetSetting("CWSpeed", 1000);
                Variables.userCQZone = "05";
                StandInKeyer.Sent.Clear();
                TestApp.Get<TextBox>(form, "txtEntryCall").Text = "DL1XYZ";
                TestApp.Call(form, "txtEntryRSTR_Enter", null, System.EventArgs.Empty);
                Assert.Equal(new[] { "DL1XYZ 599 05" }, StandInKeyer.Sent);
                Assert.Equal("CW: DL1XYZ 599 05", TestApp.Get<Label>(form, "lblSmallDialogue").Text);
            }
            finally
            {
                RigInterface.PollingRig = false;
                CW.KeyingOption = 0;
                Variables.currentMode = "RTTY";
                Variables.userCQZone = "";
                form.Close();
            }
        }
    }
}
