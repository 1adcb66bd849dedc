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
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Do(Form1 form, string item)
        {
            TestApp.Call(form, item, null, EventArgs.Empty);
        }

        [Fact]
        public void MinuteTickPostsScoreOnceIntervalPassed()
        {
            Form1 form = TestApp.Start();
            int port = FreePort();
            ScoreBoardServer board = ScoreBoardServer.Start(port);
            Action tick = () => Do(form, "tmrMinute_Tick");
            try
            {
                TestApp.OnDialog<frmWebContestUploaderOther>(d =>
                {
                    d.chkEnabled.Checked = true;
                    d.txtAddress.Text = "http://127.0.0.1:" + port + "/";
                    d.txtCall.Text = "k1tst";
                    d.txtInterval.Text = "2";
                    d.btnOK.PerformClick();
                });
                Do(form, "webUploadContestStatusToolStripMenuItem_Click");
                QSOList.AddContact(new VariablesQSORecord());
                TestApp.Call(form, "UpdateScoreLabels");
                tick();
                Assert.False(TestApp.Pump(() => board.Posts.Count > 0, 1000));
                tick();
                Assert.True(TestApp.Pump(() => board.Posts.Count > 0));
                Assert.StartsWith("call=K1TST&qsos=1&points=", board.Posts.Single());
                board.Stop();
                tick();
                tick();
                Assert.True(TestApp.Pump(() => TestApp.Get<Label>(form, "lblSmallDialogue").Text.StartsWith("Score upload failed")));
            }
            finally
            {
                board.Stop();
                MainWorker.SetSetting("WebUploadEnabled", false);
                form.Close();
            }
        }

        [Fact]
        public void ApiPeerGetsLogAndTellsNewEntity()
        {
            Form1 form = TestApp.Start();
            int port = FreePort();
            ApiPeerServer peer = ApiPeerServer.Start(port);
            Label label = new Label();
            Action<string> check = entity => N3FJPAPIClient.CheckMasterFileForEntity(entity, label, "COUNTRYWORKED");
            Action transfer = () => Do(form, "transferViaAPIToolStripMenuItem_Click");
            try
            {
                QSOList.AddContact(new VariablesQSORecord { fldCall = "JA1ABC", fldCountryWorked = "Japan" });
                QSOList.AddContact(new VariablesQSORecord { fldCall = "DL1<&>" });
                // API off
                Assert.Empty(TestApp.AnswerMessageBoxes(transfer));
                check("Kenya");
                TestApp.OnDialog<frmN3FJPTCP>(d =>
                {
                    d.chkEnabled.Checked = true;
                    d.txtAddress.Text = "127.0.0.1";
                    d.txtPort.Text = port.ToString();
                    d.btnOK.PerformClick();
                });
                Do(form, "applicationProgramInterfaceAPIToolStripMenuItem_Click");
                Assert.Single(TestApp.AnswerMessageBoxes(transfer));
                // Sent again: dupes, kept out.
                TestApp.AnswerMessageBoxes(transfer);
                Assert.Equal(new[] { "JA1ABC", "DL1<&>" }, peer.Contacts.Select(c => c.fldCall));
                check("Japan");
                check("Kenya");
                Assert.Equal("  New country: Kenya!", label.Text);
                peer.Stop();
                check("Kenya");
                Assert.Contains("Kenya!  API peer:", label.Text);
            }
            finally
            {
                peer.Stop();
                MainWorker.SetSetting("APIEnabled", false);
                form.Close();
            }
        }
    }
}
