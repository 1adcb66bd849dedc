// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e) { }
        private void txtEntryCall_KeyPress(object sender, KeyPressEventArgs e) { }
        private void btnLogContact_Click(object sender, EventArgs e) { }
        private void radioButtonList_CheckedChanged(object sender, EventArgs e) { }
        private void LogTheContact() { }
        private void EscReset() { }
        private void ClearLocalAllEntryTextBoxes() { }
        private int DupeCheckForm1TabFromCall() { return 0; }
    }
}
