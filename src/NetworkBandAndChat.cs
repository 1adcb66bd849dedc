// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class NetworkBandAndChat
    {
        public static string thisClientName = System.Net.Dns.GetHostName();
        public bool ClientConnectionStatus() { return false; }
        public void SendFromClientToServer(string text) { }
        public void SendFromServerToClients(string text) { }
    }
}
