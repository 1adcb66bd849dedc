using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private NetworkBandAndChat NBaC = new NetworkBandAndChat();
        private static readonly XmlSerializer contactSerializer = new XmlSerializer(typeof(VariablesQSORecord));
        private static readonly XmlSerializer logSerializer = new XmlSerializer(typeof(List<VariablesQSORecord>));

        // File share: another copy that uses the same log folder wrote the log, so it is read again.
        private void fileTimer_Tick(object sender, EventArgs e)
        {
            if (!File.Exists(QSOList.LogFilePath) || File.GetLastWriteTimeUtc(QSOList.LogFilePath) == QSOList.LastFileWriteUtc) return;
            List<VariablesQSORecord> before = QSOList.QSOlist;
            try
            {
                QSOList.LoadLog();
            }
            catch
            {
                // Half written: the next tick reads it again.
                QSOList.QSOlist = before;
                return;
            }
            ReloadLogViews();
        }

        private void StartNetwork()
        {
            NetworkLogging.LoadSettings();
            NBaC.Owner = this;
            NBaC.FrameReceived = NetworkFrameReceived;
            FormClosed += (s, e) => NBaC.Stop();
            if (!NetworkLogging.TCPNetworkLogging) return;
            try
            {
                if (NetworkLogging.TCPNetworkClient)
                    NBaC.StartClient(NetworkLogging.TCPServerHost, NetworkLogging.TCPServerPort);
                else
                    NBaC.StartServer(NetworkLogging.TCPServerPort);
            }
            catch (SocketException ex)
            {
                MessageBox.Show("The TCP server cannot listen on port " + NetworkLogging.TCPServerPort + ": " + ex.Message, "TCP Network Logging", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void SendContactToServer(VariablesQSORecord qso)
        {
            StringWriter data = new StringWriter();
            contactSerializer.Serialize(data, qso);
            NBaC.SendFromClientToServer(NetworkFrame("ADD", data.ToString()));
            TCPSecondsElapsedForVerification = 0;
            TCPEntryVerified = false;
            LastEnteredCall = qso.fldCall;
        }

        private static string NetworkFrame(string transaction, string data)
        {
            return "<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>";
        }

        private static string FrameField(string frame, string tag)
        {
            int start = frame.IndexOf("<" + tag + ">");
            int end = frame.IndexOf("</" + tag + ">");
            return start < 0 || end < 0 ? "" : frame.Substring(start + tag.Length + 2, end - start - tag.Length - 2);
        }

        private void NetworkFrameReceived(string frame, TcpClient from)
        {
            string transaction = FrameField(frame, "TRANSACTION");
            string data = FrameField(frame, "XMLDATA");
            if (!NetworkLogging.TCPNetworkClient)
            {
                if (transaction == "ADD")
                {
                    VariablesQSORecord qso = (VariablesQSORecord)contactSerializer.Deserialize(new StringReader(data));
                    QSOList.AddContact(qso);
                    UpdateMultiplierListsSingle(qso);
                    ColorSectionsWorkedSingle(qso.fldCQZone);
                    UpdateScoreLabels();
                    MainWorker.NeedToList = true;
                    TellTCPClientsAboutFileChange();
                }
                else if (transaction == "SENDLOG")
                {
                    StringWriter log = new StringWriter();
                    logSerializer.Serialize(log, QSOList.QSOlist);
                    NBaC.ReplyTo = from;
                    NBaC.SendFromServerToClients(NetworkFrame("LOG", log.ToString()));
                }
                else if (frame.StartsWith("<BOR><NTWK><CHECK>"))
                {
                    NBaC.ReplyTo = from;
                    TellTCPClientsAboutFileChange();
                }
                NBaC.ReplyTo = null;
            }
            else if (transaction == "CHECK" && (FrameField(data, "COUNT") != MainWorker.CCounter.ToString() || FrameField(data, "LAST") != MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString()))
            {
                NBaC.SendFromClientToServer(NetworkFrame("SENDLOG", ""));
            }
            else if (transaction == "LOG")
            {
                // The server's log replaces this client's copy.
                QSOList.QSOlist = (List<VariablesQSORecord>)logSerializer.Deserialize(new StringReader(data));
                QSOList.SaveLog();
                MainWorker.LastLoadedPrimaryKeyNumberIncrement = QSOList.QSOlist.Count > 0 ? QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPrimaryKey : 0;
                ReloadLogViews();
                MainWorker.NeedToList = true;
                if (QSOList.QSOlist.Exists(q => q.fldCall == LastEnteredCall)) TCPEntryVerified = true;
            }
        }
    }
}
