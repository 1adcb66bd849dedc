// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmVoiceNavigation : Form
    {
        public frmVoiceNavigation()
        {
        }
    }
}
