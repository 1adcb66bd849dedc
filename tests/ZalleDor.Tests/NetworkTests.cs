/*
 * Tests check two ways copies of the program share one log. The first is the log file, which is
 * re-read on fileTimer_Tick. The second is TCP network logging, with another process acting as the
 * server. The file test rewrites the log as another copy would and runs the timer tick by hand.
 * The TCP test starts a second copy under mono with its own settings folder and connects the
 * test's form to it as client. It logs a contact through it and then kills the server to see
 * logging refused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace ZalleDor.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void LogWrittenByAnotherCopyIsReadOnNextTick()
        {
            Form1 form = TestApp.Start();
            Action tick = () => TestApp.Call(form, "fileTimer_Tick", null, EventArgs.Empty);
            // This serializes the current list plus one new record over the log file, as another
            // copy logging a contact would.
            Action<string> otherCopyLogs = call =>
            {
                using (var file = File.Create(QSOList.LogFilePath))
                    new XmlSerializer(typeof(List<VariablesQSORecord>)).Serialize(file, new List<VariablesQSORecord>(QSOList.QSOlist) { new VariablesQSORecord { fldCall = call } });
            };
            try
            {
                QSOList.AddContact(new VariablesQSORecord { fldCall = "K1AA" });
                QSOList.QSOlist[0].fldComments = "kept";
                // The tick after the program's own write must not reload the file; otherwise the
                // in-memory "kept" comment would be lost.
                tick();
                // Neither its own write nor a half-written file is read.
                File.WriteAllText(QSOList.LogFilePath, "<ArrayOf");
                tick();
                Assert.Equal("kept", QSOList.QSOlist[0].fldComments);
                otherCopyLogs("DL1ZZ");
                tick();
                Assert.Equal(new[] { "K1AA", "DL1ZZ" }, QSOList.QSOlist.Select(q => q.fldCall));
                // A contact logged before the next tick keeps the other copy's new one.
                otherCopyLogs("VK2ZZ");
                TestApp.Fill(form, "Call JA1B RSTS 25 RSTR 25 CQZone 25");
                TestApp.Key(form, "txtEntryCall", '\r');
                // Reloading from disk shows the file holds both the other copy's VK2ZZ and the
                // typed JA1B, in that order.
                QSOList.LoadLog();
                Assert.Equal(new[] { "K1AA", "DL1ZZ", "VK2ZZ", "JA1B" }, QSOList.QSOlist.Select(q => q.fldCall));
            }
            finally
            {
                form.Close();
            }
        }

        private static string TcpFolder(int port, bool client)
        {
            var folder = Directory.CreateDirectory(Path.Combine(TestApp.NewSettingsFolder(), "ZalleDor")).FullName;
            // The bool is concatenated as True or False, which decides whether this copy is client
            // or server.
            File.WriteAllText(Path.Combine(folder, "Settings.xml"), "<Preferences><Preference Key='TCPNetworkLogging' Value='True'/><Preference Key='TCPNetworkClient' Value='" + client
                + "'/><Preference Key='TCPServerHost' Value='127.0.0.1'/><Preference Key='TCPServerPort' Value='" + port + "'/></Preferences>");
            return folder;
        }

        [Fact]
        public void ClientLogsThroughServerCopyThenRefusesWithoutIt()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            // The probe only finds a free port; it is stopped so the server copy can bind to that
            // port.
            probe.Stop();
            // The server is a second copy of the program.
            string folder = TcpFolder(port, false);
            var start = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"") { UseShellExecute = false };
            // Mono takes the application data folder from XDG_CONFIG_HOME, so the second copy
            // reads the ZalleDor/Settings.xml written by TcpFolder.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.GetDirectoryName(folder);
            var server = Process.Start(start);
            Form1 form = null;
            try
            {
                form = TestApp.Start(TcpFolder(port, true));
                var link = TestApp.Get<NetworkBandAndChat>(form, "NBaC");
                // Up to 30 seconds are allowed while the server process starts.
                Assert.True(TestApp.Pump(() => link.ClientConnectionStatus(), 30000));
                TestApp.Call(form, "SendContactToServer", new VariablesQSORecord { fldCall = "JA1A" });
                Assert.True(TestApp.Pump(() => QSOList.QSOlist.Any(q => q.fldCall == "JA1A")));
                Assert.True(TestApp.Get<bool>(form, "TCPEntryVerified"));
                // The contact reaches the server copy's own Log.xml as well as coming back into
                // this client's list.
                Assert.Contains("JA1A", File.ReadAllText(Path.Combine(folder, "Log.xml")));

                server.Kill();
                Assert.True(TestApp.Pump(() => !link.ClientConnectionStatus()));
                TestApp.Fill(form, "Call JA1B RSTS 25 RSTR 25 CQZone 25");
                // With the server gone, PreLogCheck returns false and shows the connection-lost
                // message box.
                Assert.Contains(TestApp.AnswerMessageBoxes(() => Assert.False((bool)TestApp.Call(form, "PreLogCheck"))), text => text.Contains("TCP Server Connection Lost"));
            }
            finally
            {
                if (!server.HasExited) server.Kill();
                form?.Close();
                // These flags are static, so they are reset for the other tests.
                NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = false;
            }
        }
    }
}
