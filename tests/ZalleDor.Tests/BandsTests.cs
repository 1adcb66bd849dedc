/*
 * Tests drive the main form through band changes, logged contacts and the windows that summarize
 * them, and check labels, menu ticks and country lists. Some tests also check that the same
 * figures come back after TestApp.Restart. Log files a contact without typing. It adds the record
 * to QSOList and then calls the form's update methods by name through TestApp.Call, so the tests
 * reach the multiplier, section-colour and score code directly. Figures flattens the per-band
 * header labels, three score labels and three country lists into one string, so a whole state can
 * be compared before and after a restart.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class BandsTests
    {
        static T G<T>(Form1 f, string name) => TestApp.Get<T>(f, name);
        static void Click(Form1 f, string name) => TestApp.Call(f, name, null, EventArgs.Empty);

        // Files a contact as LogTheContact does.
        static void Log(Form1 f, string band, string country, string zone, string state = "")
        {
            // The time is built from the zone's second character, so zone "14" gives "12:04" and
            // zone "25" gives "12:05". A zone must therefore have at least two characters. Every
            // contact gets 3 points and computer name PC1, which the statistics test reads back.
            var q = new VariablesQSORecord { fldBand = band, fldCountryWorked = country, fldCQZone = zone, fldState = state, fldPoints = "3", fldTimeOnStr = "12:0" + zone[1], fldComputerName = "PC1" };
            QSOList.AddContact(q);
            TestApp.Call(f, "UpdateMultiplierListsSingle", q);
            TestApp.Call(f, "ColorSectionsWorkedSingle", zone);
            TestApp.Call(f, "UpdateScoreLabels");
        }

        /// <summary>
        /// The two joins are concatenated with no separator, so the last score label runs straight
        /// into the first country, as in "…|7|&lt;score&gt;CT,USA,…".
        /// </summary>
        static string Figures(Form1 f) => string.Join("|", "160 80 40 20 15 10 QSO1 QSO3 QSO4".Split().Select(n => G<Label>(f, "lbl" + n).Text))
            + string.Join(",", "40 20 15".Split().SelectMany(b => G<ListBox>(f, "lstCountryWorked" + b).Items.Cast<string>()));

        [Fact]
        public void BandChangeByHeaderAndMenuIsKept()
        {
            Form1 f = TestApp.Start();
            // Clicking a band header label selects that band everywhere: the menu tick moves, the
            // header turns Crimson and the entry band box follows.
            Click(f, "lbl40_Click");
            Assert.True(G<ToolStripMenuItem>(f, "mnuBand40").Checked);
            Assert.False(G<ToolStripMenuItem>(f, "mnuBand20").Checked);
            Assert.Equal(Color.Crimson, G<Label>(f, "lbl40").BackColor);
            Assert.Equal("40", G<TextBox>(f, "txtEntryBand").Text);
            G<ToolStripMenuItem>(f, "mnuBand15").PerformClick();
            Assert.Equal("15 m", G<Label>(f, "lblBand").Text);
            // After the restart, 15 m is still highlighted, so the menu choice made at 232 was
            // stored and read back.
            f = TestApp.Restart(f);
            Assert.Equal(Color.Crimson, G<Label>(f, "lbl15").BackColor);
            f.Close();
        }

        [Fact]
        public void MultipliersOnTwoBandsSurviveRestart()
        {
            Form1 f = TestApp.Start();
            // 20 m is chosen; no ITU zones; AK adds its country on 15 m.
            Log(f, "20", "Germany", "14");
            Log(f, "40", "USA", "05", "CT");
            Log(f, "15", "USA", "01", "AK");
            Log(f, "40", "USA", "05", "CT");
            string before = Figures(f);
            // The second CT contact on 40 m raises that band's count to 2, but CT appears only
            // once in the 40 m list. lblQSO1 counts all four contacts. The claimed score is read
            // from the live label, so only its survival across the restart is checked.
            Assert.Equal("160 = 0 / 0|80 = 0 / 0|40 = 2 / 1|20 = 1 / 1|15 = 1 / 1|10 = 0 / 0|4|7|" + G<Label>(f, "lblQSO4").Text + "CT,USA,Germany,USA", before);
            f = TestApp.Restart(f);
            Assert.Equal(before, Figures(f));
            f.Close();
        }

        [Fact]
        public void ScoresStatisticsGraphShowTheLog()
        {
            Form1 f = TestApp.Start();
            Log(f, "20", "Germany", "14");
            Log(f, "40", "Japan", "25");
            string scores = null, stats = null;
            // The handler is registered before the click that opens the dialog. It copies the text
            // and then closes the dialog, so the modal call returns.
            TestApp.OnDialog<frmViewText>(d => { scores = d.txtView.Text; d.Close(); });
            Click(f, "scoresToolStripMenuItem_Click");
            Assert.Contains("Multipliers: " + G<Label>(f, "lblQSO3").Text + "\r\nClaimed score: " + G<Label>(f, "lblQSO4").Text + "\r\n", scores);
            TestApp.OnDialog<frmStatistics>(d => { stats = d.txtStats.Text; d.Close(); });
            Click(f, "statisticsToolStripMenuItem_Click");
            Assert.Contains("40           1       3         1       1", stats);
            // Both contacts carry computer name PC1 from Log, so the per-computer line counts 2.
            Assert.Contains("PC1: 2", stats);
            // The two contacts are at 12:04 and 12:05, both in hour 12, so the graph has one hour
            // bucket holding 2.
            Assert.Equal(2, new frmGraph().Hours.Single().Value);
            f.Close();
        }

        [Fact]
        public void ZoneLabelShowsWorkedOnTheCurrentBand()
        {
            Form1 f = TestApp.Start();
            // The index is the zone number minus one: [13] is zone 14 here, just as DxTests uses
            // [24] for zone 25.
            Label z = MainWorker.lblSecCtl[13];
            Log(f, "20", "Germany", "14");
            Assert.Equal(Color.Green, z.ForeColor);
            Click(f, "lbl40_Click");
            // Zone 14 was worked only on 20 m, so after switching to 40 m its label is no longer
            // green.
            Assert.NotEqual(Color.Green, z.ForeColor);
            TestApp.Call(f, "SectionMouseHover", z, EventArgs.Empty);
            Assert.EndsWith("160: 0  80: 0  40: 0  20: 1  15: 0  10: 0", G<Label>(f, "lblPossibleDuplicates").Text);
            // A new zone and a new state show NEW where it can be seen, over their captions.
            G<TextBox>(f, "txtEntryCQZone").Text = "25";
            G<TextBox>(f, "txtEntryState").Text = "CT";
            foreach (Label isNew in new[] { G<Label>(f, "lblNew2"), G<Label>(f, "lblNewST") })
            {
                // The control found 2 pixels inside each NEW label must be that label itself,
                // which shows it is not covered by the caption beneath it.
                Assert.Same(isNew, f.GetChildAtPoint(isNew.Location + new Size(2, 2)));
            }
            f.Close();
        }
    }
}
