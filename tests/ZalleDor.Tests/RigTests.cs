/*
 * Drives Form1 through its private event handlers by reflection, using TestApp. The tests check
 * that tuning from a DX spot row or from the frequency window reaches StandInRadio, the entry
 * boxes and the band menu, and that CW keying reaches StandInKeyer. RigInterface.PollingRig,
 * CW.KeyingOption, CW.RepeatOn and Variables are static and shared, so each test sets them back in
 * its finally block.
 */
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class RigTests
    {
        [Fact]
        public void SpotClickTunesTheRadioAndTheLabelFollows()
        {
            // Start opens on band 20, so a spot on 7.025 MHz has to move the band menu from 20 to
            // 40.
            Form1 form = TestApp.Start();
            try
            {
                RigInterface.PollingRig = true;
                ListView spots = TestApp.Get<ListView>(form, "lvDXSpot");
                // The row's third column holds the frequency text that comes back in
                // txtEntryFrequency. The row is selected before the handler runs, because the
                // handler is invoked directly and no real click selects it.
                spots.Items.Add(new ListViewItem(new[] { "1200Z", "DL1ABC", "7.02500", "CQ" })).Selected = true;
                // Sender and event args are both null here.
                TestApp.Call(form, "lvDXSpot_Click", null, null);
                // The spot text "7.02500" arrives at the radio as the number 7.025.
                Assert.Equal(7.025, StandInRadio.Frequency);
                Assert.Equal("CW", TestApp.Get<TextBox>(form, "txtEntryMode").Text);
                Assert.Equal("40", TestApp.Get<TextBox>(form, "txtEntryBand").Text);
                Assert.True(TestApp.Get<ToolStripMenuItem>(form, "mnuBand40").Checked);
                Assert.Equal("7.02500", TestApp.Get<TextBox>(form, "txtEntryFrequency").Text);
                // The second tick is run by hand, so the label checks below depend on this call
                // and not on a running timer.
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
                // Keying option 3 routes sent text into StandInKeyer.Sent.
                CW.KeyingOption = 3;
                // At speed 100 the first CQ is still being sent for a short while, so the check
                // just below can see Winkey.WKStatus change back to 0.
                MainWorker.SetSetting("CWSpeed", 100);
                MainWorker.SetSetting("CWMessage1", "CQ {MYCALL}");
                Variables.userCall = "K1AB";
                // The mini window writes into Form1's call box and dialogue label, so it is given
                // those controls and is owned by the form.
                frmCWMini mini = new frmCWMini(TestApp.Get<TextBox>(form, "txtEntryCall"), TestApp.Get<Label>(form, "lblSmallDialogue"));
                mini.Owner = form;
                mini.Show();
                // 0.2 s is the pause between one CQ ending and the next starting.
                mini.nudDelay.Value = 0.2M;
                StandInKeyer.Sent.Clear();
                // Ticking Repeat sends the first CQ at once, and {MYCALL} is replaced with K1AB.
                mini.chkRepeat.Checked = true;
                Assert.Equal(new[] { "CQ K1AB" }, StandInKeyer.Sent);
                // No second CQ while the keyer is still sending the first.
                Assert.True(TestApp.Pump(() => Winkey.WKStatus == 0));
                Assert.Single(StandInKeyer.Sent);
                // Waits up to Pump's default of 5000 ms for two more repeats.
                Assert.True(TestApp.Pump(() => StandInKeyer.Sent.Count >= 3));
                mini.chkRepeat.Checked = false;
                int sent = StandInKeyer.Sent.Count;
                // A condition that is never true makes Pump simply wait 1500 ms, and no further CQ
                // may appear in that time.
                TestApp.Pump(() => false, 1500);
                Assert.Equal(sent, StandInKeyer.Sent.Count);
                mini.Close();
            }
            finally
            {
                // Runs even after a failed assertion, so a repeating keyer cannot carry into the
                // next test.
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
                // Text that is not a number brings up exactly one message box and does not tune.
                Assert.Single(TestApp.AnswerMessageBoxes(() => change.btnChange.PerformClick()));
                change.txtFrequency.Text = "21.025";
                change.btnChange.PerformClick();
                Assert.Equal(21.025, StandInRadio.Frequency);
                // 21.025 MHz selects band "15", the mode becomes CW, and the entry box shows the
                // value with five decimals.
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
                // The call, the 599 report and the zone "05" are sent as a single message.
                Assert.Equal(new[] { "DL1XYZ 599 05" }, StandInKeyer.Sent);
                Assert.Equal("CW: DL1XYZ 599 05", TestApp.Get<Label>(form, "lblSmallDialogue").Text);
            }
            finally
            {
                RigInterface.PollingRig = false;
                CW.KeyingOption = 0;
                // Puts the shared mode back, since tuning to 21.025 switched it to CW.
                Variables.currentMode = "RTTY";
                Variables.userCQZone = "";
                form.Close();
            }
        }
    }
}
