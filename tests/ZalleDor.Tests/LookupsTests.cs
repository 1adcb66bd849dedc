/*
 * Tests check what the entry form fills in from a call. While the call is typed it fills prefix,
 * country, continent and zones; when a Canadian call is left it fills the province. Name and state
 * come from a history file, matches from super check partial, and bearing and distance labels from
 * the state. Leave sets the call, moves focus to the RSTS box and then calls txtEntryCall_Leave
 * directly, so the leave-time lookups run. Show and Label join the texts of several boxes or
 * labels with spaces, so one comparison covers them all.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class LookupsTests
    {
        private static TextBox Box(Form1 form, string box) => TestApp.Get<TextBox>(form, "txtEntry" + box);

        private static string Show(Form1 form, string boxes) => string.Join(" ", boxes.Split().Select(b => Box(form, b).Text));

        private static string Label(Form1 form, string labels) => string.Join(" ", labels.Split().Select(l => TestApp.Get<Label>(form, "lbl" + l).Text));

        private static void Leave(Form1 form, string call)
        {
            Box(form, "Call").Text = call;
            Box(form, "RSTS").Focus();
            TestApp.Call(form, "txtEntryCall_Leave", form, EventArgs.Empty);
        }

        [Fact]
        public void TypingCallFillsCountryAndZones()
        {
            var form = TestApp.Start();
            var boxes = "Prefix CountryWorked Continent CQZone ITUz";
            TestApp.Type(form, "txtEntryCall", "JA1ABC");
            Assert.Equal("JA1 Japan AS 25 45", Show(form, boxes));
            Box(form, "Call").Text = "KH6XX";
            // Setting Text directly, without typing, runs the same lookup and replaces all five
            // values.
            Assert.Equal("KH6 Hawaii OC 31 61", Show(form, boxes));
            // Clearing the call clears what it filled; a typed zone stays.
            Box(form, "CQZone").Text = "04";
            Box(form, "Call").Text = "";
            // Prefix, country, continent and ITU zone are cleared, and the typed zone is kept. The
            // five texts joined by spaces give three spaces, "04", then one more space.
            Assert.Equal("   04 ", Show(form, boxes));
            form.Close();
        }

        [Fact]
        public void LeavingCanadianCallFillsProvince()
        {
            var form = TestApp.Start();
            Leave(form, "VE3XYZ");
            Assert.Equal("ON", Box(form, "State").Text);
            form.Close();
        }

        [Fact]
        public void HistoryFileFillsEmptyNameAndState()
        {
            var form = TestApp.Start();
            var file = Path.Combine(MainWorker.userPathSettings, "history.csv");
            File.WriteAllLines(file, new[] { "Call,Name,State", "W1AW,Hiram,CT", "K2XX,Bob,NY" });
            // The dialog handler enables the history file and points it at the file written above
            // before the menu click opens the dialog.
            TestApp.OnDialog<frmHistoryFile>(f => { f.chkEnabled.Checked = true; f.txtFile.Text = file; f.btnOK.PerformClick(); });
            TestApp.Call(form, "historyFileToolStripMenuItem_Click", null, null);
            Leave(form, "W1AW");
            Assert.Equal("Hiram CT", Show(form, "NameR State"));
            Assert.EndsWith("W1AW found in the history file.  Say hello to Hiram!", Label(form, "Dialogue"));
            Box(form, "NameR").Text = "Robert";
            Box(form, "State").Text = "";
            Leave(form, "K2XX");
            // Only empty boxes are filled, so the typed name "Robert" stays and the emptied state
            // gets NY.
            Assert.Equal("Robert NY", Show(form, "NameR State"));
            Assert.DoesNotContain("W1AW", Label(form, "Dialogue"));
            form.Close();
        }

        [Fact]
        public void SuperCheckPartialListsMatches()
        {
            var form = TestApp.Start();
            var file = Path.Combine(MainWorker.userPathSettings, "calls.txt");
            File.WriteAllLines(file, new[] { "W1AW", "K1ABC", "DL1ABC" });
            TestApp.OnDialog<frmSuperCPSettings>(f => { f.chkEnabled.Checked = f.chkSeparate.Checked = true; f.txtFile.Text = file; f.btnOK.PerformClick(); });
            TestApp.Call(form, "superCheckPartialToolStripMenuItem_Click", null, null);
            var scp = Application.OpenForms.OfType<frmSCP>().Single();
            TestApp.Type(form, "txtEntryCall", "1AB");
            // Both matches contain "1AB", W1AW does not, and they are listed in file order.
            Assert.Equal(new[] { "K1ABC", "DL1ABC" }, scp.lstMatches.Items.Cast<string>());
            scp.Close();
            Assert.False(SuperCheckPartial.currentlyShowingForm);
            // With the separate window off, the next lookup shows its matches in
            // lblPossibleDuplicates instead.
            SuperCheckPartial.showResultsOnSeperateForm = false;
            Leave(form, "1AB");
            SuperCheckPartial.SCPEnabled = false;
            Assert.Equal("SCP: K1ABC DL1ABC", Label(form, "PossibleDuplicates"));
            form.Close();
        }

        [Fact]
        public void BearingLabelsFollowTheState()
        {
            var userState = Variables.userState;
            // The user's state is set before the form starts, since bearings are worked out from
            // it.
            Variables.userState = "CT";
            var form = TestApp.Start();
            try
            {
                Leave(form, "K6XX");
                Box(form, "State").Text = "FL";
                Assert.Equal("Bearing: 210 Miles: 1092", Label(form, "FormBearing FormMiles"));
                TestApp.Call(form, "lblFormBearing_Click", null, null);
                // Clicking switches to the long path. The bearing turns round by 180° (210 to 30),
                // and the two distances add up to 1092 + 23809 = 24901 miles, one trip round the
                // earth.
                Assert.Equal("Bearing: 30 Miles: 23809 long path", Label(form, "FormBearing FormMiles"));
                Variables.BearingAsCompassPoint = true;
                Box(form, "State").Text = "CA";
                // With compass points on, the bearing shows as a point name, and the new state
                // shows the short path again, with no long path suffix.
                Assert.Equal("Bearing: W Miles: 2498", Label(form, "FormBearing FormMiles"));
            }
            finally
            {
                Variables.userState = userState;
                Variables.BearingAsCompassPoint = false;
                form.Close();
            }
        }
    }
}
