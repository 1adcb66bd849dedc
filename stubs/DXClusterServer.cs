// Stands in for a DX cluster, which can't be had here: asks each loopback connection for a call
// and sends every "DX <kHz> <call> <comment>" line to all connections as a "DX de" spot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ZalleDor
{
    public class DXClusterServer
    {
        private TcpListener listener;
        private List<StreamWriter> writers = new List<StreamWriter>();
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public int Count { get { lock (writers) return writers.Count; } }

        public static void Run(int port)
        {
            Console.WriteLine("DX cluster on port " + Start(port).Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static DXClusterServer Start(int port)
        {
            DXClusterServer server = new DXClusterServer { listener = new TcpListener(IPAddress.Loopback, port) };
            server.listener.Start();
            server.listener.BeginAcceptTcpClient(server.Accept, null);
            return server;
        }

        private void Accept(IAsyncResult result)
        {
            TcpClient client;
            try { client = listener.EndAcceptTcpClient(result); } catch (Exception) { return; }   // stopped
            listener.BeginAcceptTcpClient(Accept, null);
            Serve(client);
        }

        private void Serve(TcpClient client)
        {
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            try
            {
                writer.Write("login: ");
                string call = reader.ReadLine().Trim().ToUpper(), line;
                lock (writers) writers.Add(writer);
                while ((line = reader.ReadLine()) != null)
                {
                    string[] p = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    // Only DX lines are handled here; any other line, including commands such as
                    // SH/DX that a real cluster answers, is dropped without a reply, and a spot
                    // goes out with no check of its call or frequency.
                    if (p.Length < 3 || p[0].ToUpper() != "DX") continue;
                    string spot = $"DX de {call}:    {p[1]}  {p[2].ToUpper()}  {(p.Length > 3 ? p[3] : "")}  {DateTime.UtcNow:HHmm}Z";
                    lock (writers) writers.ForEach(w => { try { w.WriteLine(spot); } catch (Exception) { } });
                }
            }
            catch (Exception) { }   // the connection closed
            lock (writers) writers.Remove(writer);
            client.Close();
        }
    }
}
