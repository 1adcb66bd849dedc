// Stand-in for the peer logging program's TCP API, which can't be had here. It keeps the contacts
// that N3FJPAPIClient sends it and answers the entity question from them; it prints each line
// that arrives with its answer. Start it on its own with:
// mono src/bin/Debug/net48/ZalleDor.exe --api-peer 7302
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZalleDor
{
    public class ApiPeerServer
    {
        public List<VariablesQSORecord> Contacts = new List<VariablesQSORecord>();
        private TcpListener listener;
        private bool print;

        public static void Run(int port)
        {
            Start(port).print = true;
            Console.WriteLine("API peer listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ApiPeerServer Start(int port)
        {
            ApiPeerServer peer = new ApiPeerServer { listener = new TcpListener(IPAddress.Loopback, port) };
            peer.listener.Start();
            new Thread(peer.Serve) { IsBackground = true }.Start();
            return peer;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        private static FieldInfo Field(string name)
        {
            return typeof(VariablesQSORecord).GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private void Answer(TcpClient client)
        {
            // A bad line or a dropped connection ends this client only.
            try
            {
                using (client)
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Dictionary<string, string> tags = new Dictionary<string, string>();
                        foreach (Match m in Regex.Matches(line, @"<(\w+)>([^<]*)</\1>"))
                        {
                            tags[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
                        }
                        bool answer = false;
                        lock (Contacts)
                        {
                            if (line.StartsWith("<CMD><CHECKLOG>"))
                            {
                                FieldInfo field = Field("fld" + tags["FIELD"]);
                                answer = Contacts.Any(c => string.Equals(Convert.ToString(field.GetValue(c)), tags["VALUE"], StringComparison.OrdinalIgnoreCase));
                            }
                            else if (line.StartsWith("<CMD><ADDDIRECT>"))
                            {
                                VariablesQSORecord qso = new VariablesQSORecord();
                                foreach (KeyValuePair<string, string> tag in tags.Where(t => Field(t.Key) != null))
                                {
                                    Field(tag.Key).SetValue(qso, Convert.ChangeType(tag.Value, Field(tag.Key).FieldType));
                                }
                                // EXCLUDEDUPES TRUE keeps out a call already logged on that band and mode.
                                answer = tags["EXCLUDEDUPES"] != "TRUE" || !Contacts.Any(c => c.fldCall == qso.fldCall && c.fldBand == qso.fldBand && c.fldMode == qso.fldMode);
                                if (answer)
                                {
                                    Contacts.Add(qso);
                                }
                            }
                        }
                        if (print)
                        {
                            Console.WriteLine(line + " -> " + answer);
                        }
                        writer.WriteLine("<RESPONSE>" + (answer ? "TRUE" : "FALSE") + "</RESPONSE>");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("API peer: " + e.Message);
            }
        }
    }
}
