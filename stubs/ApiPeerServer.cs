// Stand-in for the peer logging program's TCP API, which can't be had here. It keeps the contacts
// N3FJPAPIClient sends, answers the entity question from them and prints each line and answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZalleDor
{
    public class ApiPeerServer
    {
        public List<string> Contacts = new List<string>();
        public TcpListener Listener;

        public static void Run(int port)
        {
            Start(port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ApiPeerServer Start(int port)
        {
            ApiPeerServer peer = new ApiPeerServer { Listener = new TcpListener(IPAddress.Loopback, port) };
            peer.Listener.Start();
            Console.WriteLine("API peer on 127.0.0.1:" + port);
            new Thread(peer.Serve) { IsBackground = true }.Start();
            return peer;
        }

        private void Serve()
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = Listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        for (string line; (line = reader.ReadLine()) != null;)
                        {
                            // CHECKLOG asks about a value; ADDDIRECT adds a contact unless a dupe is excluded.
                            Match ask = Regex.Match(line, "^<CMD><CHECKLOG><FIELD>(.*)</FIELD><VALUE>(.*)</VALUE>");
                            bool answer = ask.Success ? Contacts.Any(c => c.IndexOf("<fld" + ask.Groups[1].Value + ">" + ask.Groups[2].Value + "</", StringComparison.OrdinalIgnoreCase) >= 0)
                                : line.StartsWith("<CMD><ADDDIRECT>") && !(line.Contains("<EXCLUDEDUPES>TRUE<") && Contacts.Contains(line));
                            if (answer && !ask.Success)
                            {
                                Contacts.Add(line);
                            }
                            Console.WriteLine(line + " -> " + answer);
                            writer.WriteLine("<RESPONSE>" + (answer ? "TRUE" : "FALSE") + "</RESPONSE>");
                        }
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
                catch (Exception)
                {
                    return; // stopped
                }
            }
        }
    }
}
