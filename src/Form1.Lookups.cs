// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void txtEntryCall_TextChanged(object sender, EventArgs e) { }
    }
}
