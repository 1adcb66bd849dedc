// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private NetworkBandAndChat NBaC = new NetworkBandAndChat();
        private void fileTimer_Tick(object sender, EventArgs e) { }
        private void StartNetwork() { }
        private void SendContactToServer(VariablesQSORecord qso) { }
    }
}
