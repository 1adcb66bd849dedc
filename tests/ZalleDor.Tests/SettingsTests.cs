/*
 * Checks settings that must outlast a restart of the program: the CW report default, the leap-over
 * option, list column widths and order, and the first-start setup. Also checks the operating-time
 * input, theme resets, text windows and proportional resizing. Restarts go through TestApp.Start
 * or Restart on the same settings folder. Dispose runs after each test under xUnit and puts back
 * the shared static state the tests change.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class SettingsTests : IDisposable
    {
        // Puts back what the tests change.
        public void Dispose()
        {
            // ToList copies the list first, since closing a form removes it from OpenForms during
            // the loop.
            Application.OpenForms.OfType<Form1>().ToList().ForEach(f => f.Close());
            Variables.RSTDefaultCW = "599";
            Variables.LeapOverRSTFields = false;
            Variables.userCall = Variables.userState = Variables.userCQZone = "";
            DarkMode.ResetLightThemeColors();
        }

        static void Click(Form1 form, string handler)
        {
            TestApp.Call(form, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void OptionsAndRstDefaultLastAfterRestart()
        {
            Form1 form = TestApp.Start();
            // Queued before the click, because the input box is modal. "579" becomes the CW report
            // default.
            TestApp.AnswerInput("579");
            Click(form, "cWToolStripMenuItem_Click");
            Click(form, "leapOverRSTFieldToolStripMenuItem_Click");
            // Closing the form must write both settings to the folder.
            form.Close();
            // Only the file can bring these back.
            Variables.RSTDefaultCW = "599";
            Variables.LeapOverRSTFields = false;
            // Passing no band skips mnuBandChangeActions, so only the settings file affects what
            // is checked.
            form = TestApp.Start(MainWorker.userPathSettings, null);
            Assert.Equal("579", Variables.RSTDefaultCW);
            Assert.True(TestApp.Get<ToolStripMenuItem>(form, "leapOverRSTFieldToolStripMenuItem").Checked);
        }

        [Fact]
        public void FirstStartSetupFillsExchangeAndTitle()
        {
            TestApp.NewSettingsFolder();
            // Set true so the setup dialog appears; Form1 is made directly, because Start would
            // set this to false.
            Variables.userShowSettingsFormOnStartup = true;
            Form1 form = new Form1();
            form.Show();
            TestApp.OnDialog<frmSplash>(splash => splash.btnContinue.PerformClick());
            TestApp.OnDialog<frmSetup>(setup =>
            {
                // Call and state are typed in lower case and shown upper case. The zone "5" is
                // shown as typed.
                setup.txt[0].Text = "k1abc";
                setup.txt[1].Text = "ma";
                setup.txt[2].Text = "5";
                setup.btnOK.PerformClick();
            });
            Assert.True(TestApp.Pump(() => TestApp.Get<Label>(form, "lblDialogue").Text.StartsWith("Ready")));
            // Appends a space to each label so the three read as one string.
            Func<string, string> label = name => TestApp.Get<Label>(form, name).Text + " ";
            Assert.Equal("K1ABC 5 MA ", label("lblUrCall") + label("lblUrSec") + label("lblUrState"));
            Assert.Equal("CQ WW DX RTTY Contest Log - K1ABC - Unregistered", form.Text);
            // Saved, and not shown on start again.
            Variables.userCall = "";
            // Reloads from the file, which must now hold the call and have the start-up flag off.
            MainWorker.LoadSettings();
            Assert.Equal("K1ABC False", Variables.userCall + " " + Variables.userShowSettingsFormOnStartup);
        }

        [Fact]
        public void OpTimeFromInputBoxIgnoresBadAnswers()
        {
            Form1 form = TestApp.Start();
            string[] answers = { "01:02:03", "abc", "02:30" };
            // Expected seconds after each answer: 1*3600 + 2*60 + 3 = 3723. "abc" leaves that
            // unchanged. "02:30" is read as hours and minutes, 2*3600 + 30*60 = 9000.
            int[] seconds = { 3723, 3723, 9000 };
            for (int n = 0; n < answers.Length; n++)
            {
                TestApp.AnswerInput(answers[n]);
                Click(form, "lblOperatingTime_Click");
                Assert.Equal(seconds[n], MainWorker.ContestSecondsElapsed);
            }
            Assert.Equal("02:30:00", TestApp.Get<Label>(form, "lblOperatingTime").Text);
        }

        [Fact]
        public void ThemeResetRecoloursBoxesWhenConfirmed()
        {
            Form1 form = TestApp.Start();
            TextBox box = TestApp.Get<TextBox>(form, "txtEntryNameR");
            // Builds the handler name from the theme, e.g.
            // resetColorsToDarkThemeToolStripMenuItem_Click, and answers its confirmation box.
            Action<string, DialogResult> reset = (theme, answer) => TestApp.AnswerMessageBoxes(() => Click(form, "resetColorsTo" + theme + "ThemeToolStripMenuItem_Click"), answer);
            reset("Dark", DialogResult.Yes);
            Assert.NotEqual(Color.White.ToArgb(), box.BackColor.ToArgb());
            Assert.True(form.BackColor.GetBrightness() < 0.5);
            // Answering No keeps the dark theme in place.
            reset("Light", DialogResult.No);
            Assert.True(Variables.DarkTheme);
            reset("Light", DialogResult.Yes);
            Assert.Equal(Color.White.ToArgb(), box.BackColor.ToArgb());
        }

        [Fact]
        public void ColumnWidthComesBackAfterRestartAndOrderReset()
        {
            Form1 form = TestApp.Start();
            TestApp.Get<ListView>(form, "listView1").Columns[0].Width = 130;
            form = TestApp.Restart(form);
            // A one-pixel tolerance either way around the 130 set before the restart.
            Assert.InRange(TestApp.Get<ListView>(form, "listView1").Columns[0].Width, 129, 131);
            // A reorder, then Order reset, is gone after a restart.
            TestApp.Get<ListView>(form, "listView1").Columns[0].DisplayIndex = 2;
            TestApp.Call(form, "listView1_ColumnReordered", null, null);
            // Confirms the Order reset, so the reordered column must come back at index 0.
            TestApp.AnswerMessageBoxes(() => Click(form, "orderToolStripMenuItem_Click"), DialogResult.Yes);
            form = TestApp.Restart(form);
            Assert.Equal(0, TestApp.Get<ListView>(form, "listView1").Columns[0].DisplayIndex);
        }

        [Fact]
        public void TextWindowsCloseByButtonOrEsc()
        {
            Form1 form = TestApp.Start();
            Click(form, "shortcutListToolStripMenuItem_Click");
            frmViewText list = Application.OpenForms.OfType<frmViewText>().Single();
            // The shortcut list must not mention F12.
            Assert.DoesNotContain("F12", list.txtView.Text);
            list.Controls.OfType<Button>().Single().PerformClick();
            Click(form, "thirdPartyAcknowledgementsToolStripMenuItem_Click");
            // ProcessDialogKey is invoked directly with Escape, which must close the
            // acknowledgements window.
            TestApp.Call(Application.OpenForms.OfType<frmViewText>().Single(), "ProcessDialogKey", Keys.Escape);
            Assert.Empty(Application.OpenForms.OfType<frmViewText>());
        }

        [Fact]
        public void ResizeKeepsTheLayoutInProportion()
        {
            Form1 form = TestApp.Start();
            Control dx = TestApp.Get<ListView>(form, "lvDXSpot");
            Rectangle before = dx.Bounds;
            // The first resize after start takes the layout as it stands.
            Click(form, "Form1_Resize");
            Assert.Equal(before, dx.Bounds);
            Click(form, "Form1_ResizeBegin");
            // Halving the client area should halve positions and sizes, within 2 pixels. For
            // example, a Left of 200 must land between 98 and 102.
            form.ClientSize = new Size(form.ClientSize.Width / 2, form.ClientSize.Height / 2);
            Click(form, "Form1_ResizeEnd");
            Assert.InRange(dx.Left, before.Left / 2 - 2, before.Left / 2 + 2);
            Assert.InRange(dx.Height, before.Height / 2 - 2, before.Height / 2 + 2);
            // There and back leaves a band list as it was.
            ListBox band = TestApp.Get<ListBox>(form, "lstCountryWorked20");
            Rectangle list = band.Bounds;
            // Two doublings, each undone by a halving, must leave the band list's bounds exactly
            // as before, with no rounding drift.
            for (int n = 0; n < 2; n++)
            {
                Click(form, "Form1_ResizeBegin");
                form.ClientSize = new Size(form.ClientSize.Width * 2, form.ClientSize.Height * 2);
                Click(form, "Form1_ResizeEnd");
                Click(form, "Form1_ResizeBegin");
                form.ClientSize = new Size(form.ClientSize.Width / 2, form.ClientSize.Height / 2);
                Click(form, "Form1_ResizeEnd");
            }
            Assert.Equal(list, band.Bounds);
        }
    }
}
