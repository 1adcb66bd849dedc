/*
 * Links one listening process (StartServer) with any number of connected processes (StartClient)
 * over TCP, and carries plain texts between them. Each text is written with
 * BinaryWriter.Write(string), which is a length prefix followed by the UTF-8 bytes, and read back
 * with BinaryReader.ReadString. Every accepted connection and the client's connection get their
 * own background reading thread. Each reading thread passes each text to FrameReceived through
 * Owner.BeginInvoke, so Owner and FrameReceived should be set before either Start method is
 * called. The clients list is shared by the accepting, reading and sending threads, and every use
 * of it takes its lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The TCP link between the server and its clients. Each text goes as one length-prefixed
    /// string; every text received is handed to FrameReceived on the owner's UI thread, with the
    /// connection it came from.
    /// </summary>
    public class NetworkBandAndChat
    {
        public static string thisClientName = Environment.MachineName;
        public Control Owner;
        public Action<string, TcpClient> FrameReceived;
        // While set, SendFromServerToClients answers only this connection.
        public TcpClient ReplyTo;
        /// <summary>
        /// Set only on the server side, which is how ClientConnectionStatus reports the server as
        /// always connected.
        /// </summary>
        private TcpListener listener;
        /// <summary>
        /// The client side's current connection, null between connection attempts.
        /// </summary>
        private TcpClient server;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        /// <summary>
        /// Ends the client's reconnect loop. The accept loop does not check it; it ends when
        /// listener.Stop makes AcceptTcpClient throw, and Background catches that exception.
        /// </summary>
        private bool stopped;

        public void StartServer(int port)
        {
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Background(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    // One reading thread per accepted connection, so a slow or silent client does
                    // not hold up the others.
                    Background(() => Read(client));
                }
            });
        }

        // Connects to the server, and again every two seconds while it is gone.
        public void StartClient(string host, int port)
        {
            Background(() =>
            {
                while (!stopped)
                {
                    try
                    {
                        server = new TcpClient(host, port);
                        // Read returns only after the connection has ended, and the loop then
                        // waits and reconnects. A refused connection reaches the same wait through
                        // the catch.
                        Read(server);
                    }
                    catch { }
                    server = null;
                    Thread.Sleep(2000);
                }
            });
        }

        public void Stop()
        {
            stopped = true;
            if (listener != null) listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
            if (server != null) server.Close();
        }

        // The server is always connected to itself.
        public bool ClientConnectionStatus()
        {
            // Copied to a local because the client thread can set server to null between the null
            // check and the Connected test.
            TcpClient client = server;
            return listener != null || (client != null && client.Connected);
        }

        public void SendFromClientToServer(string text)
        {
            TcpClient client = server;
            if (client != null) Send(client, text);
        }

        public void SendFromServerToClients(string text)
        {
            // While ReplyTo is set, it alone gets the text, even if it has already left the
            // clients list.
            lock (clients) foreach (TcpClient client in ReplyTo != null ? new List<TcpClient> { ReplyTo } : clients) Send(client, text);
        }

        private void Read(TcpClient client)
        {
            try
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                while (true)
                {
                    string frame = reader.ReadString();
                    // BeginInvoke queues the call on the UI thread without waiting, so this thread
                    // goes straight back to reading.
                    Owner.BeginInvoke(FrameReceived, frame, client);
                }
            }
            catch { }
            // On the client side the server connection was never in the list, so this Remove
            // changes nothing there.
            lock (clients) clients.Remove(client);
            client.Close();
        }

        private static void Send(TcpClient client, string text)
        {
            try
            {
                // Locking the connection stops two threads from interleaving their bytes in one
                // frame.
                lock (client)
                {
                    BinaryWriter writer = new BinaryWriter(client.GetStream());
                    writer.Write(text);
                    writer.Flush();
                }
            }
            catch { }
        }

        private static void Background(ThreadStart work)
        {
            // IsBackground keeps these threads from holding the process open, and the catch ends
            // only the failing thread.
            new Thread(() => { try { work(); } catch { } }) { IsBackground = true }.Start();
        }
    }
}
