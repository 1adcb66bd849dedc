/*
 * Checks two network features against servers on local ports: ScoreBoardServer receives the
 * periodic score upload, and ApiPeerServer receives the log transfer and answers entity lookups.
 * Settings are entered by answering the program's own setup dialogs through TestApp.OnDialog. Each
 * test then closes its server to check the failure messages. The finally blocks switch the
 * features off again.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Binding to port 0 lets the system choose a free port. The number is read back and the
        /// listener stopped, so the test server can bind to that port.
        /// </summary>
        private static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>
        /// Invokes a Form1 handler by name, with a null sender and EventArgs.Empty.
        /// </summary>
        private static void Do(Form1 form, string item)
        {
            TestApp.Call(form, item, null, EventArgs.Empty);
        }

        [Fact]
        public void ScorePostedOnceIntervalPassed()
        {
            Form1 form = TestApp.Start();
            int port = FreePort();
            ScoreBoardServer board = ScoreBoardServer.Start(port);
            Action tick = () => Do(form, "tmrMinute_Tick");
            try
            {
                // Registered before the menu click. The dialog is modal, so the timer answers it
                // from inside the dialog's own message loop.
                TestApp.OnDialog<frmWebContestUploaderOther>(d =>
                {
                    d.chkEnabled.Checked = true;
                    d.boxes[0].Text = "http://127.0.0.1:" + port + "/";
                    // Entered in lower case and posted as K1TST, which the assertion below checks.
                    d.boxes[1].Text = "k1tst";
                    // With 2 in the interval box, the first minute tick posts nothing and the
                    // second one posts.
                    d.boxes[2].Text = "2";
                    d.AcceptButton.PerformClick();
                });
                Do(form, "webUploadContestStatusToolStripMenuItem_Click");
                // One empty contact makes the post read qsos=1.
                QSOList.AddContact(new VariablesQSORecord());
                TestApp.Call(form, "UpdateScoreLabels");
                tick();
                // Pump gives up after 1000 ms and returns false, because no post has arrived.
                Assert.False(TestApp.Pump(() => board.Posts.Count > 0, 1000));
                tick();
                // The first post has its answer before the board closes, so its status comes first.
                Assert.True(TestApp.Pump(() => WebContestStatusUploader.Status.StartsWith("Score posted")));
                Assert.StartsWith("call=K1TST&qsos=1&points=", board.Posts.Single());
                // With the board closed, two more ticks are needed to reach the interval again,
                // and that post fails.
                board.Listener.Close();
                tick();
                tick();
                Assert.True(TestApp.Pump(() => WebContestStatusUploader.Status.StartsWith("Score upload failed")));
            }
            finally
            {
                // Closed again in case an assertion failed before the first close.
                board.Listener.Close();
                MainWorker.SetSetting("WebUploadEnabled", false);
                form.Close();
            }
        }

        [Fact]
        public void ApiPeerGetsLogTellsNewEntity()
        {
            Form1 form = TestApp.Start();
            int port = FreePort();
            ApiPeerServer peer = ApiPeerServer.Start(port);
            Label label = new Label();
            // Writes its result into a detached label, so the text can be read without a window.
            Action<string> check = e => N3FJPAPIClient.CheckMasterFileForEntity(e, label, "COUNTRYWORKED");
            Action send = () => Do(form, "transferViaAPIToolStripMenuItem_Click");
            try
            {
                QSOList.AddContact(new VariablesQSORecord { fldCall = "JA1ABC", fldCountryWorked = "Japan" });
                // The call holds <, & and >, which must reach the peer escaped, as checked below.
                QSOList.AddContact(new VariablesQSORecord { fldCall = "DL1<&>" });
                // off
                Assert.Empty(TestApp.AnswerMessageBoxes(send));
                // A lookup with the API still off; nothing is asserted about it.
                check("Kenya");
                TestApp.OnDialog<frmN3FJPTCP>(d =>
                {
                    d.chkEnabled.Checked = true;
                    d.boxes[0].Text = "127.0.0.1";
                    d.boxes[1].Text = port.ToString();
                    d.AcceptButton.PerformClick();
                });
                Do(form, "applicationProgramInterfaceAPIToolStripMenuItem_Click");
                // With the API on, the transfer ends with one message box and the peer has both
                // contacts.
                Assert.Single(TestApp.AnswerMessageBoxes(send));
                Assert.Equal(2, peer.Contacts.Count);
                Assert.Contains(">DL1&lt;&amp;&gt;<", peer.Contacts[1]);
                // Japan is already in the log, while Kenya is reported as new.
                check("Japan");
                check("Kenya");
                Assert.Equal("  New country: Kenya!", label.Text);
                peer.Listener.Stop();
                // After the peer stops, the lookup still gives the new-country text but ends with
                // the no-answer note.
                check("Kenya");
                Assert.EndsWith("!  The API peer did not answer.", label.Text);
            }
            finally
            {
                peer.Listener.Stop();
                MainWorker.SetSetting("APIEnabled", false);
                form.Close();
            }
        }
    }
}
