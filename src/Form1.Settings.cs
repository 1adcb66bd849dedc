// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void UpdateTitleBar() { }
        private void CloseForm1Routine() { }
        private void ShowSetupForm() { }
    }
}
