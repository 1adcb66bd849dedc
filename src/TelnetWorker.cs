// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class TelnetWorker
    {
        public bool TelnetEnabled() { return false; }
        public int TelnetDXDataSource() { return 0; }
        public bool TelnetKeepAliveEnabled() { return false; }
        public void IncrementKeepAliveCounter() { }
        public void ShowDXSpottingForm() { }
        public void OpenTelnet() { }
    }
}
