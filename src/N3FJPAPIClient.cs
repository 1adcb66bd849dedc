/*
 * Sends contacts and lookups to the API peer when the APIEnabled setting is on. Each public method
 * builds tagged command lines with XML-escaped values. Send opens a fresh connection per call,
 * writes the lines one by one and counts the TRUE replies. The caller turns that count into a
 * message box or dialogue text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security;
using System.Windows.Forms;

namespace ZalleDor
{
    // Talks to the API peer (frmN3FJPTCP) over TCP, a line a command; it answers each TRUE or FALSE.
    public static class N3FJPAPIClient
    {
        public static void AddDirect(string flag)
        {
            if (MainWorker.GetSetting("APIEnabled", false))
            {
                // One ADDDIRECT command per logged contact, carrying every public field of the
                // record as a tag named after the field.
                string[] lines = QSOList.QSOlist.Select(qso => "<CMD><ADDDIRECT>" + Tag("EXCLUDEDUPES", flag) +
                    string.Concat(typeof(VariablesQSORecord).GetFields().Select(f => Tag(f.Name, Convert.ToString(f.GetValue(qso))))) + "</CMD>").ToArray();
                int added = Send(lines);
                MessageBox.Show(added < 0 ? "The API peer did not answer." : added + " of " + lines.Length + " contacts added.", "Transfer via API");
            }
        }

        public static void CheckMasterFileForEntity(string entity, Label lblDialogue, string field)
        {
            if (MainWorker.GetSetting("APIEnabled", false) && entity.Length > 0)
            {
                int known = Send("<CMD><CHECKLOG>" + Tag("FIELD", field) + Tag("VALUE", entity) + "</CMD>");
                // A FALSE reply, a count of 0, is reported as a new country. The text gets two
                // leading spaces like other dialogue notes.
                lblDialogue.Text += known < 0 ? "  The API peer did not answer." : known == 0 ? "  New country: " + entity + "!" : "";
            }
        }

        private static string Tag(string name, string value)
        {
            return "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
        }

        // The TRUE answers counted; -1 if the peer does not answer.
        private static int Send(params string[] lines)
        {
            try
            {
                using (TcpClient client = new TcpClient { ReceiveTimeout = 3000, SendTimeout = 3000 })
                {
                    // Waits at most 1.5 seconds for the connection. If it is not connected,
                    // GetStream throws and the catch returns -1.
                    client.ConnectAsync(MainWorker.GetSetting("APIAddress", ""), MainWorker.GetSetting("APIPort", 0)).Wait(1500);
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    return lines.Count(line =>
                    {
                        writer.WriteLine(line);
                        return reader.ReadLine() == "<RESPONSE>TRUE</RESPONSE>";
                    });
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
