/*
 * Starts the program on a fresh settings folder with setup skipped. Checks that the splash shows
 * the unregistered 30-contact notice, that the main window reaches "Ready to begin!", and that the
 * 40 zone labels are "01" to "40", each mapping to the same text through LookupFullSectionName.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartShowsRegistrationThenReadyAndZoneTooltips()
        {
            bool splashShown = false;
            TestApp.NewSettingsFolder();
            Variables.userShowSettingsFormOnStartup = false;
            Form1 form = new Form1();
            form.Show();
            TestApp.OnDialog<frmSplash>(splash =>
            {
                // Read inside the callback, because the splash is gone once Continue is pressed.
                splashShown = splash.Controls.Cast<Control>().Any(c => c.Text.Contains("unregistered and limited to 30 contacts"));
                splash.btnContinue.PerformClick();
            });
            Assert.True(TestApp.Pump(() => TestApp.Get<Label>(form, "lblDialogue").Text.StartsWith("Ready to begin!")));
            Assert.True(splashShown);
            Assert.Equal(40, MainWorker.SectionCounter);
            for (int n = 0; n < 40; n++)
            {
                // SetToolTips gives each zone label the name that LookupFullSectionName returns.
                Assert.Equal((n + 1).ToString("00"), MainWorker.lblSecAbbr[n]);
                // For n = 0 the abbreviation "01" looks up to "01".
                Assert.Equal((n + 1).ToString("00"), TestApp.Call(form, "LookupFullSectionName", MainWorker.lblSecAbbr[n]));
            }
            form.Close();
        }
    }
}
