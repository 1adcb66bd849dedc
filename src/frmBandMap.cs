// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmBandMap : Form
    {
        public frmBandMap(TextBox txtEntryCall, TextBox txtEntryFrequency, TextBox txtEntryDate, TextBox txtEntryTimeOn, TextBox txtEntryBand, TextBox txtEntryMode, TextBox txtEntryNameR, TextBox txtEntryComments, TextBox txtEntryState, TextBox txtEntryCountyR)
        {
        }
    }
}
