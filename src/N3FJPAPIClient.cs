using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security;
using System.Windows.Forms;

namespace ZalleDor
{
    // Talks to a peer logging program over TCP (frmN3FJPTCP sets the keys API*), one line a
    // command; the peer answers each line with <RESPONSE>TRUE</RESPONSE> or FALSE.
    // <CMD><ADDDIRECT><EXCLUDEDUPES>flag</EXCLUDEDUPES><fldCall>..</fldCall>..</CMD> adds a contact;
    // <CMD><CHECKLOG><FIELD>COUNTRYWORKED</FIELD><VALUE>Japan</VALUE></CMD> asks if the log has one.
    public static class N3FJPAPIClient
    {
        public static void AddDirect(string flag)
        {
            if (!MainWorker.GetSetting("APIEnabled", false))
            {
                return;
            }
            string[] lines = QSOList.QSOlist.Select(qso => "<CMD><ADDDIRECT>" + Tag("EXCLUDEDUPES", flag) +
                string.Concat(typeof(VariablesQSORecord).GetFields().Select(f => Tag(f.Name, Convert.ToString(f.GetValue(qso))))) + "</CMD>").ToArray();
            try
            {
                MessageBox.Show(Send(lines) + " of " + lines.Length + " contacts were added to the log of the API peer.", "Transfer via API");
            }
            catch (Exception e)
            {
                MessageBox.Show("The API peer did not answer: " + e.GetBaseException().Message, "Transfer via API");
            }
        }

        public static void CheckMasterFileForEntity(string entity, Label lblDialogue, string field)
        {
            if (!MainWorker.GetSetting("APIEnabled", false) || entity.Length == 0)
            {
                return;
            }
            try
            {
                if (Send("<CMD><CHECKLOG>" + Tag("FIELD", field) + Tag("VALUE", entity) + "</CMD>") == 0)
                {
                    lblDialogue.Text += "  New country: " + entity + "!";
                }
            }
            catch (Exception e)
            {
                lblDialogue.Text += "  API peer: " + e.GetBaseException().Message;
            }
        }

        private static string Tag(string name, string value)
        {
            return "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
        }

        // Sends the lines on one connection and counts the TRUE answers. Short timeouts keep a
        // missing peer from holding up the window.
        private static int Send(params string[] lines)
        {
            using (TcpClient client = new TcpClient())
            {
                if (!client.ConnectAsync(MainWorker.GetSetting("APIAddress", ""), MainWorker.GetSetting("APIPort", 0)).Wait(1500))
                {
                    throw new TimeoutException("no connection within 1.5 seconds.");
                }
                client.ReceiveTimeout = client.SendTimeout = 3000;
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                int yes = 0;
                foreach (string line in lines)
                {
                    writer.WriteLine(line);
                    if (reader.ReadLine() == "<RESPONSE>TRUE</RESPONSE>")
                    {
                        yes++;
                    }
                }
                return yes;
            }
        }
    }
}
